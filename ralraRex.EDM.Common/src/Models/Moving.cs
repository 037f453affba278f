namespace ralraRex.EDM.Common.Models
{
    /// <summary>
    ///     Перемещение
    /// </summary>
    public class Moving : DocumentBase
    {
    }
}

namespace ralraRex.Kiz.AppConsole
{
    /// <summary>
    /// Параметр командной строки "/Install": установить службу.
    /// Читается через Kz&lt;Install&gt;.Is и Kz&lt;Install&gt;.As.
    /// </summary>
    public class Install
    {
    }
}

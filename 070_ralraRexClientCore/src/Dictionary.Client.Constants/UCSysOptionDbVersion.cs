namespace ralraRex.Dictionary.Client.Constants
{
    /// <summary>
    /// Версия базы данных: показывается, но не редактируется.
    /// </summary>
    public class UCSysOptionDbVersion : UCSysOptonText
    {
        public UCSysOptionDbVersion()
        {
            txtValue.ReadOnly = true;
            Name = "UCSysOptionDbVersion";
        }
    }
}

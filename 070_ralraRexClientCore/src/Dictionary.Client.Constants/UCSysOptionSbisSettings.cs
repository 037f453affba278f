namespace ralraRex.Dictionary.Client.Constants
{
    /// <summary>
    /// Настройки обмена со СБИС.
    /// </summary>
    public class UCSysOptionSbisSettings : UCSysOptionStructuredValue
    {
        public UCSysOptionSbisSettings()
        {
            Name = "UCSysOptionSbisSettings";
        }
    }
}

namespace ralraRex.Kiz.AppConfig
{
    /// <summary>
    /// Отключить загрузку сведений о приостановке оборота.
    /// </summary>
    public class GTINHaltLoaderOff : ConfigSetting<bool>
    {
        public GTINHaltLoaderOff()
            : base(false)
        {
        }
    }
}

namespace ralraRex.Kiz.AppConfig
{
    /// <summary>
    /// Порт сервиса eF.
    /// </summary>
    public class GTINEfPort : ConfigSetting<int>
    {
        public GTINEfPort()
            : base(8089)
        {
        }
    }
}

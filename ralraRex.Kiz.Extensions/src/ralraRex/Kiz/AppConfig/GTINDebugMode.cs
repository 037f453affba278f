namespace ralraRex.Kiz.AppConfig
{
    /// <summary>
    /// Отладочный режим форм маркировки.
    /// </summary>
    public class GTINDebugMode : ConfigSetting<bool>
    {
        public GTINDebugMode()
            : base(false)
        {
        }
    }
}

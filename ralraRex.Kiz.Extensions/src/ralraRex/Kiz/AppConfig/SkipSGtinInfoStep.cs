namespace ralraRex.Kiz.AppConfig
{
    /// <summary>
    /// Пропускать шаг запроса сведений о SGTIN.
    /// </summary>
    public class SkipSGtinInfoStep : ConfigSetting<bool>
    {
        public SkipSGtinInfoStep()
            : base(false)
        {
        }
    }
}

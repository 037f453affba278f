namespace ralraRex.Kiz.AppConfig
{
    /// <summary>
    /// Строка подключения к базе аптеки.
    /// </summary>
    public class ConnectionString : ConfigSetting<string>
    {
        public ConnectionString()
        {
        }
    }
}

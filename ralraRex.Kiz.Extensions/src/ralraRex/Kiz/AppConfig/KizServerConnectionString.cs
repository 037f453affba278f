namespace ralraRex.Kiz.AppConfig
{
    /// <summary>
    /// Строка подключения к базе сервера маркировки (статистика обмена).
    /// </summary>
    public class KizServerConnectionString : ConfigSetting<string>
    {
        public KizServerConnectionString()
        {
        }
    }
}

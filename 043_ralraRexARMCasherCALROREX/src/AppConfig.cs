using System.Configuration;

namespace ralraRex.ARMCasher_CALROREX
{
    /// <summary>
    /// Настройки обмена с фондом: база, из которой берутся данные файлов обмена (её задаёт
    /// программа кассы при старте, иначе - ключ ConnectionString файла настроек), и кодировка
    /// файлов обмена (ключ DefaulEncoding, по умолчанию windows-1251).
    /// </summary>
    public static class AppConfig
    {
        private static string _connectionString;

        public static string ConnectionString
        {
            get { return _connectionString ?? ConfigurationManager.AppSettings["ConnectionString"]; }
            set { _connectionString = value; }
        }

        public static string DefaulEncoding
        {
            get { return ConfigurationManager.AppSettings["DefaulEncoding"] ?? "windows-1251"; }
        }
    }
}

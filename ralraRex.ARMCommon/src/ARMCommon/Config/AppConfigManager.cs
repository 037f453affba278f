using System;
using System.Configuration;
using System.Globalization;

namespace ralraRex.ARMCommon.Config
{
    /// <summary>
    /// Настройки рабочего места кассира из appSettings файла конфигурации программы
    /// (ключ = имя свойства). Отсутствующий или нечитаемый ключ даёт значение по умолчанию.
    /// Строки подключения берутся из connectionStrings ("ServerConnectionString",
    /// "LocalConnectionString"), а при их отсутствии — из appSettings под теми же именами.
    /// Свойства с сеттером задаются программой при запуске (из настроек в БД или из интерфейса).
    /// </summary>
    public static class AppConfigManager
    {
        private static bool? _enableDisassembledItemsMerge;
        private static long? _idStorePrepayment;
        private static int? _panelMarketingWidth;

        /// <summary>Идентификатор кассы (ID_CASH_REGISTER).</summary>
        public static long IdCashRegister => GetLong("IdCashRegister", 0);

        /// <summary>Строка подключения к серверной БД.</summary>
        public static string ConnectionString => GetConnectionString("ServerConnectionString");

        /// <summary>Строка подключения к локальной БД кассы.</summary>
        public static string LocalConnectionString => GetConnectionString("LocalConnectionString");

        public static bool IsDevelopment => GetBool("IsDevelopment", false);

        public static bool DisconnectedMode => GetBool("DisconnectedMode", false);

        public static bool DiscountApplyLocal => GetBool("DiscountApplyLocal", false);

        /// <summary>Не отрезать чек на ККМ.</summary>
        public static bool KKMSuppressCut => GetBool("KKMSuppressCut", false);

        /// <summary>Принудительная (частичная) отрезка после каждого документа.</summary>
        public static bool ForceCut => GetBool("ForceCut", false);

        /// <summary>Не менять способ отрезки, заданный в ККМ.</summary>
        public static bool DisableCutModeOverriding => GetBool("DisableCutModeOverriding", false);

        /// <summary>Не передавать в ККМ признак способа расчёта.</summary>
        public static bool SkipCalculationSign => GetBool("SkipCalculationSign", false);

        /// <summary>Не сверять изменение суммы в ККМ после печати чека.</summary>
        public static bool SkipCashSumValidation => GetBool("SkipCashSumValidation", false);

        /// <summary>Сбрасывать оплату картой в пинпаде перед новой оплатой.</summary>
        public static bool ResetCardPayment => GetBool("ResetCardPayment", false);

        /// <summary>Тестовый драйвер ККМ отказывает в печати чека.</summary>
        public static bool KkmMockErrorMode => GetBool("KkmMockErrorMode", false);

        public static bool UseSecondDisplay => GetBool("UseSecondDisplay", false);

        public static bool UseSecondDisplaySlider => GetBool("UseSecondDisplaySlider", false);

        public static bool EnableVoiceSearch => GetBool("EnableVoiceSearch", false);

        /// <summary>Идентификатор терминала пинпада МКБ.</summary>
        public static string PinpadMKB => GetString("PinpadMKB", null);

        /// <summary>Таймаут обмена с пинпадом Ingenico, мс.</summary>
        public static int IngenicoTimeout => GetInt("IngenicoTimeout", 60000);

        /// <summary>Размер шрифта интерфейса.</summary>
        public static float FontSize => GetFloat("FontSize", 8.25f);

        /// <summary>Таймаут подключения к серверу обновлений, с.</summary>
        public static int ConnectToUpdateTimeOutSecond => GetInt("ConnectToUpdateTimeOutSecond", 30);

        /// <summary>Интервал синхронизации остатков, с.</summary>
        public static int StockUpdateInterval => GetInt("StockUpdateInterval", 300);

        /// <summary>Интервал очистки резерва, с.</summary>
        public static int ClearReserveInterval => GetInt("ClearReserveInterval", 300);

        /// <summary>Интервал синхронизации дисконтирования, с.</summary>
        public static int DiscountUpdateInterval => GetInt("DiscountUpdateInterval", 300);

        /// <summary>Интервал синхронизации накоплений по дисконтным картам, с.</summary>
        public static int AccumulationUpdateInterval => GetInt("AccumulationUpdateInterval", 300);

        /// <summary>Интервал синхронизации цен GarroNex, с.</summary>
        public static int GarroNexUpdateInterval => GetInt("GarroNexUpdateInterval", 300);

        /// <summary>Дата, с которой проверяется ставка НДС 20%.</summary>
        public static DateTime? Nds20ValidatorStartDate
        {
            get
            {
                string value = GetString("Nds20ValidatorStartDate", null);
                DateTime date;
                if (!string.IsNullOrWhiteSpace(value) &&
                    (DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out date) ||
                     DateTime.TryParse(value, CultureInfo.GetCultureInfo("ru-RU"), DateTimeStyles.None, out date)))
                {
                    return date;
                }
                return null;
            }
        }

        /// <summary>
        /// Признак лицензии Gardelia: его задаёт проверка лицензии (Cerberus), настройки его нет;
        /// без проверки лицензии — false.
        /// </summary>
        public static bool IsGardeliaLic { get; set; }

        public static bool EnableDisassembledItemsMerge
        {
            get { return _enableDisassembledItemsMerge ?? GetBool("EnableDisassembledItemsMerge", false); }
            set { _enableDisassembledItemsMerge = value; }
        }

        /// <summary>Склад, на который оформляется предоплата (выбирается кассиром).</summary>
        public static long IdStorePrepayment
        {
            get { return _idStorePrepayment ?? GetLong("IdStorePrepayment", 0); }
            set { _idStorePrepayment = value; }
        }

        /// <summary>Ширина маркетинговой панели главного окна (запоминается при изменении).</summary>
        public static int PanelMarketingWidth
        {
            get { return _panelMarketingWidth ?? GetInt("PanelMarketingWidth", 250); }
            set { _panelMarketingWidth = value; }
        }

        private static string GetConnectionString(string name)
        {
            ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings[name];
            return settings != null ? settings.ConnectionString : GetString(name, null);
        }

        private static string GetString(string key, string defaultValue)
        {
            string value = ConfigurationManager.AppSettings[key];
            return value ?? defaultValue;
        }

        private static bool GetBool(string key, bool defaultValue)
        {
            string value = GetString(key, null);
            if (string.IsNullOrWhiteSpace(value))
                return defaultValue;
            value = value.Trim();
            if (value == "1")
                return true;
            if (value == "0")
                return false;
            bool result;
            return bool.TryParse(value, out result) ? result : defaultValue;
        }

        private static int GetInt(string key, int defaultValue)
        {
            int result;
            return int.TryParse(GetString(key, null), NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : defaultValue;
        }

        private static long GetLong(string key, long defaultValue)
        {
            long result;
            return long.TryParse(GetString(key, null), NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : defaultValue;
        }

        private static float GetFloat(string key, float defaultValue)
        {
            string value = GetString(key, null);
            if (value == null)
                return defaultValue;
            float result;
            return float.TryParse(value.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : defaultValue;
        }
    }
}

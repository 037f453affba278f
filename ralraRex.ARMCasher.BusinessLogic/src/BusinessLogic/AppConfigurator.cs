using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using ralraRex.ARMCommon.Config;

namespace ralraRex.ARMCasher.BusinessLogic
{
    /// <summary>
    /// Настройки кассы из локальной БД: строки CASH_REGISTER_SETTING (NAME, VALUE) кассы
    /// AppConfigManager.IdCashRegister, которые программа получает синхронизацией с сервером перед
    /// InitFromDb. Имя настройки — имя свойства (или поля KKMSettings). Признаки лицензируемых
    /// возможностей (Enable..., ...Lic) задаёт программа по лицензии; их значения здесь не читаются.
    /// </summary>
    public static class AppConfigurator
    {
        private static IDictionary<string, string> _settings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        static AppConfigurator()
        {
            KKMSettings = new KKMSettings();
        }

        /// <summary>Настройки ККМ и дисплея покупателя.</summary>
        public static KKMSettings KKMSettings { get; private set; }

        #region Лицензируемые возможности (задаются программой)

        public static bool IsGardeliaLic
        {
            get { return AppConfigManager.IsGardeliaLic; }
            set { AppConfigManager.IsGardeliaLic = value; }
        }

        public static bool EnableAP { get; set; }

        public static bool EnableCALROREX { get; set; }

        public static bool EnableAcquiringSber { get; set; }

        public static bool EnableAcquiringMKB { get; set; }

        public static bool EnableAcquiringIngenico { get; set; }

        public static bool EnableDiscountMobile { get; set; }

        public static bool EnableLSPoint { get; set; }

        public static bool EnableRapidSoft { get; set; }

        public static bool EnableSberbank { get; set; }

        public static bool SberQRLic { get; set; }

        /// <summary>Спрашивать подтверждение перед внесением.</summary>
        public static bool AskBeforeCashIn { get; set; }

        #endregion

        #region Настройки кассы

        /// <summary>Объединять в чеке ККМ позиции разукомплектованного товара.</summary>
        public static bool EnableDisassembledItemsMerge
        {
            get { return AppConfigManager.EnableDisassembledItemsMerge; }
            set { AppConfigManager.EnableDisassembledItemsMerge = value; }
        }

        /// <summary>Возврат по карте проводится в основной отдел пинпада.</summary>
        public static bool IsRefundToMainDepartment { get; set; }

        /// <summary>Путь к программе пинпада UCS.</summary>
        public static string Torlafen_UCS_path { get; set; }

        /// <summary>Включены лотерейные карты (остаётся включённым лишь при лицензии).</summary>
        public static bool EnableLotoCard { get; set; }

        /// <summary>Кредит (возмещение) регистрируется в ККМ скидкой, а не оплатой.</summary>
        public static bool SaveKKMCreditPaymentsAsDiscount { get; set; }

        public static bool PrintVatTaxValues { get; set; }

        public static bool PrintPriceForItemWithoutDiscount { get; set; }

        public static bool PrintSummForItemWithoutDiscount { get; set; }

        public static bool PrintSummDiscount { get; set; }

        public static bool PrintSummForChequeWithoutDiscount { get; set; }

        /// <summary>Наибольшая длина наименования позиции в чеке ККМ (0 — без ограничения).</summary>
        public static int MaxItemNameLength { get; set; }

        public static bool PrintTaxReportOnKKM { get; set; }

        public static bool PrintSectionReport { get; set; }

        public static bool PrintGoodsCheque { get; set; }

        public static bool PrintCashMemoOnKKM { get; set; }

        public static bool PrintChequeBonus { get; set; }

        /// <summary>Текст слипа, добавляемый к чеку.</summary>
        public static string SlipCheque { get; set; }

        #endregion

        /// <summary>
        /// Читает настройки кассы из локальной БД.
        /// </summary>
        public static void InitFromDb()
        {
            InitFromDb(AppConfigManager.LocalConnectionString, AppConfigManager.IdCashRegister);
        }

        public static void InitFromDb(string connectionString, long idCashRegister)
        {
            Dictionary<string, string> settings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();
                using (SqlCommand command = new SqlCommand(
                    "SELECT NAME, VALUE FROM CASH_REGISTER_SETTING WHERE ID_CASH_REGISTER = @ID_CASH_REGISTER", connection))
                {
                    command.Parameters.Add("@ID_CASH_REGISTER", SqlDbType.BigInt).Value = idCashRegister;
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            if (!reader.IsDBNull(0))
                                settings[reader.GetString(0)] = reader.IsDBNull(1) ? null : Convert.ToString(reader.GetValue(1), CultureInfo.InvariantCulture);
                        }
                    }
                }
            }
            Apply(settings);
        }

        /// <summary>
        /// Применяет настройки (имя — значение); отсутствующие получают значения по умолчанию.
        /// </summary>
        public static void Apply(IDictionary<string, string> settings)
        {
            _settings = new Dictionary<string, string>(settings, StringComparer.OrdinalIgnoreCase);

            KKMSettings kkm = new KKMSettings
            {
                kkmEnable = GetBool("kkmEnable", false),
                Name = GetString("Name", null),
                kkmDriverDllPath = GetString("kkmDriverDllPath", null),
                password = GetString("password", null),
                baudRate = GetLong("baudRate", 0),
                portNumber = GetInt("portNumber", 0),
                ipAddress = GetString("ipAddress", null),
                ipPortNumber = GetInt("ipPortNumber", 0),
                connectionType = GetString("connectionType", null),
                writeLog = GetBool("writeLog", false),
                sleepTime = GetInt("sleepTime", 0),
                timeout = GetInt("timeout", 0),
                HeaderText = GetString("HeaderText", null),
                EndText = GetString("EndText", null),
                DiscountPrinting = GetBool("DiscountPrinting", true),
                ShowEnglishDescription = GetBool("ShowEnglishDescription", false),
                KkmSerialNumber = GetString("KkmSerialNumber", null),
                idFolder = GetLong("idFolder", 0),
                customerDisplayEnable = GetBool("customerDisplayEnable", false),
                customerDisplayType = GetInt("customerDisplayType", 0),
                customerDisplayPort = GetInt("customerDisplayPort", 0),
                customerDisplayRate = GetInt("customerDisplayRate", 9600),
                customerDisplayParity = GetInt("customerDisplayParity", 0),
                DisplayText = GetString("DisplayText", null),
                DisplayTextInterval = GetInt("DisplayTextInterval", 0)
            };
            KKMSettings = kkm;

            if (_settings.ContainsKey("EnableDisassembledItemsMerge"))
                EnableDisassembledItemsMerge = GetBool("EnableDisassembledItemsMerge", false);
            IsRefundToMainDepartment = GetBool("IsRefundToMainDepartment", false);
            Torlafen_UCS_path = GetString("Torlafen_UCS_path", null);
            EnableLotoCard = GetBool("EnableLotoCard", false);
            SaveKKMCreditPaymentsAsDiscount = GetBool("SaveKKMCreditPaymentsAsDiscount", false);
            PrintVatTaxValues = GetBool("PrintVatTaxValues", false);
            PrintPriceForItemWithoutDiscount = GetBool("PrintPriceForItemWithoutDiscount", false);
            PrintSummForItemWithoutDiscount = GetBool("PrintSummForItemWithoutDiscount", false);
            PrintSummDiscount = GetBool("PrintSummDiscount", false);
            PrintSummForChequeWithoutDiscount = GetBool("PrintSummForChequeWithoutDiscount", false);
            MaxItemNameLength = GetInt("MaxItemNameLength", 0);
            PrintTaxReportOnKKM = GetBool("PrintTaxReportOnKKM", false);
            PrintSectionReport = GetBool("PrintSectionReport", false);
            PrintGoodsCheque = GetBool("PrintGoodsCheque", false);
            PrintCashMemoOnKKM = GetBool("PrintCashMemoOnKKM", false);
            PrintChequeBonus = GetBool("PrintChequeBonus", false);
            SlipCheque = GetString("SlipCheque", null);
        }

        /// <summary>
        /// Значение настройки кассы; null — настройки нет.
        /// </summary>
        public static string GetString(string name, string defaultValue)
        {
            string value;
            return _settings.TryGetValue(name, out value) && value != null ? value : defaultValue;
        }

        public static bool GetBool(string name, bool defaultValue)
        {
            string value = GetString(name, null);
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

        public static int GetInt(string name, int defaultValue)
        {
            int result;
            return int.TryParse(GetString(name, null), NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : defaultValue;
        }

        public static long GetLong(string name, long defaultValue)
        {
            long result;
            return long.TryParse(GetString(name, null), NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : defaultValue;
        }
    }
}

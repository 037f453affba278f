/*
 * Reads application settings once, in the static constructor that runs before the class is first
 * used. It exposes them as read-only static properties: a connection string, several numeric IDs,
 * a return-cheque edit flag and a driver DLL path. Values go through Convert, so a missing key
 * gives 0 or false for the numeric and bool settings. A malformed value such as "abc" throws
 * inside the static constructor, which leaves the whole type unusable for the rest of the process.
 */
using System;
using System.Configuration;

namespace ralraRex.Cheque.BusinessObjects
{
    public class Configuration
    {
        static Configuration()
        {
            // The string settings are taken as they are and stay null when their key is absent.
            _onlineConnectionString = ConfigurationSettings.AppSettings["OnlineConnectionString"];

            // Convert.ToInt64 of a null string returns 0, so an absent ID key shows up as 0 rather
            // than as an error.
            _idChequeTable = Convert.ToInt64(ConfigurationSettings.AppSettings["ID_CHEQUE_TABLE"]);
            _idFolder = Convert.ToInt64(ConfigurationSettings.AppSettings["ID_FOLDER"]);
            _idStore = Convert.ToInt64(ConfigurationSettings.AppSettings["ID_STORE"]);
            _idCurrency = Convert.ToInt64(ConfigurationSettings.AppSettings["ID_CURRENCY"]);
            // Only the exact text "true" or "false", in any case and with surrounding whitespace
            // allowed, parses here; "1" or "yes" throws.
            _allowEditReturnCheque = Convert.ToBoolean(ConfigurationSettings.AppSettings["AllowEditReturnCheque"]);
            _idCashRegister = Convert.ToInt64(ConfigurationSettings.AppSettings["ID_CASH_REGISTER"]);

            _driverDllPath = ConfigurationSettings.AppSettings["DriverDllPath"];
        }

        private static long _idFolder;
        public static long ID_FOLDER
        {
            get { return _idFolder; }
        }

        private static long _idCurrency;
        public static long ID_CURRENCY
        {
            get { return _idCurrency; }
        }


        private static long _idStore;
        public static long ID_STORE
        {
            get { return _idStore; }
        }

        private static long _idChequeTable;
        public static long ID_CHEQUE_TABLE
        {
            get { return _idChequeTable; }
        }

        private static bool _allowEditReturnCheque;
        public static bool AllowEditReturnCheque
        {
            get { return _allowEditReturnCheque; }
        }

        private static long _idCashRegister;
        /// <summary>
        /// Возвращает текущую конфигурацию кассового аппарата
        /// </summary>
        public static long IdCashRegister
        {
            get { return _idCashRegister; }
        }

        private static string _onlineConnectionString;
        public static string OnlineConnectionString
        {
            get { return _onlineConnectionString; }
        }

        private static string _driverDllPath;
        public static string DriverDllPath
        {
            get { return _driverDllPath; }
        }
    }
}

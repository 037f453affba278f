/*
 * Reads ten named timeout values from appSettings once, in the static constructor that runs before
 * the class is first used, and exposes them as settable static properties. Each value falls back
 * to 30 when its key is missing, is not an integer, or is negative. Later edits to the file are
 * not read again by this class.
 */
using System;
using System.Configuration;

namespace ralraRex.Replication.Sender
{
    public static class SenderSqlExternalConfig
    {
        /// <summary>
        /// The default used for every timeout when no usable value is configured.
        /// </summary>
        private const int mValueTimeoutDef = 30;

        /// <summary>
        /// The setters are public, so code elsewhere can override a loaded value at runtime.
        /// </summary>
        public static int Timeout_REPL2_GET_CHANGES_ES_DOCUMENT_GOODS_APi { get; set; }
        public static int Timeout_REPL2_GET_CHANGES_SERIES_APi { get; set; }
        public static int Timeout_REPL2_GET_CHANGES_CERTIFICATE_APi { get; set; }

        public static int Timeout_REPL2_GET_CHANGES_LOT_APi { get; set; }
        public static int Timeout_REPL2_GET_CHANGES_LOT_MOVEMENT_APi { get; set; }

        public static int Timeout_REPL2_GET_CHANGES_INVOICE_APi { get; set; }
        public static int Timeout_REPL2_GET_CHANGES_INVOICE_ITEM_APi { get; set; }

        public static int Timeout_REPL2_GET_CHANGES_GARRONEX_MARKETING { get; set; }
        public static int Timeout_REPL2_GET_CHANGES_GARRONEX_MARKETING_EVENT_PRODUCT_PHOTO { get; set; }

        public static int Timeout_REPL2_FN_IS_GARRONEX_MARKETING_CHANGED { get; set; }

        ///<summary>
        /// статическая инициализация
        ///</summary>
        static SenderSqlExternalConfig()
        {
            // Each appSettings key name matches its property name exactly.
            Timeout_REPL2_GET_CHANGES_ES_DOCUMENT_GOODS_APi = GetValue("Timeout_REPL2_GET_CHANGES_ES_DOCUMENT_GOODS_APi", mValueTimeoutDef);
            Timeout_REPL2_GET_CHANGES_SERIES_APi = GetValue("Timeout_REPL2_GET_CHANGES_SERIES_APi", mValueTimeoutDef);
            Timeout_REPL2_GET_CHANGES_CERTIFICATE_APi = GetValue("Timeout_REPL2_GET_CHANGES_CERTIFICATE_APi", mValueTimeoutDef);

            Timeout_REPL2_GET_CHANGES_LOT_APi = GetValue("Timeout_REPL2_GET_CHANGES_LOT_APi", mValueTimeoutDef);
            Timeout_REPL2_GET_CHANGES_LOT_MOVEMENT_APi = GetValue("Timeout_REPL2_GET_CHANGES_LOT_MOVEMENT_APi", mValueTimeoutDef);

            Timeout_REPL2_GET_CHANGES_INVOICE_APi = GetValue("Timeout_REPL2_GET_CHANGES_INVOICE_APi", mValueTimeoutDef);
            Timeout_REPL2_GET_CHANGES_INVOICE_ITEM_APi = GetValue("Timeout_REPL2_GET_CHANGES_INVOICE_ITEM_APi", mValueTimeoutDef);

            Timeout_REPL2_GET_CHANGES_GARRONEX_MARKETING = GetValue("Timeout_REPL2_GET_CHANGES_GARRONEX_MARKETING", mValueTimeoutDef);
            Timeout_REPL2_GET_CHANGES_GARRONEX_MARKETING_EVENT_PRODUCT_PHOTO = GetValue("Timeout_REPL2_GET_CHANGES_GARRONEX_MARKETING_EVENT_PRODUCT_PHOTO", mValueTimeoutDef);

            Timeout_REPL2_FN_IS_GARRONEX_MARKETING_CHANGED = GetValue("Timeout_REPL2_FN_IS_GARRONEX_MARKETING_CHANGED", mValueTimeoutDef);
        }

        /// <summary>
        /// Turns one appSettings key into a non-negative int: "45" gives 45, "0" gives 0, and both
        /// "-5" and "abc" give 30.
        /// </summary>
        private static int GetValue(string Name, int defValue = mValueTimeoutDef)
        {
            int result;

            try
            {
                // A missing key falls back to the default, as does text that is not a number.
                string value = ConfigurationManager.AppSettings[Name];
                result = value == null ? defValue : Convert.ToInt32(value);
            }
            catch { result = defValue; }

            // Zero passes this check; only negative numbers are replaced by the default.
            if (result < 0)
                result = defValue;

            return result;
        }
    }
}

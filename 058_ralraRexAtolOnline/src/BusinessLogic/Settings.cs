/*
 * Holds connection, company and cash-session values taken from the application's appSettings, and
 * writes single values back. Load builds a new instance on each call, copying strings as they are
 * and parsing the Guid, long and date keys only when their text is valid. Save opens the
 * executable's configuration, writes the one key chosen by ESetting, saves the file and refreshes
 * the appSettings section, so a later Load sees the new value. TokenDate is read by Load but has
 * no ESetting case, so Save cannot write it.
 */
using System;
using System.Configuration;

namespace ralraRex.AtolOnline.BusinessLogic
{
    public class Settings
    {
        public string Url { get; set; }
        public string Login { get; set; }
        public string Password { get; set; }
        public string GroupCode { get; set; }
        public string Token { get; set; }
        public string PaymentAddress { get; set; }
        public string EmailCompany { get; set; }
        public string SnoCompany { get; set; }
        public string InnCompany { get; set; }

        public DateTime? TokenDate { get; set; }

        public Guid IdUser { get; set; }
        public long IdUserData { get; set; }
        public string NumberCashRegister { get; set; }
        public DateTime? SessionDate { get; set; }
        public Guid IdCashSessionGlobal { get; set; }

        public static Settings Load()
        {
            Settings template = new Settings();

            // A key that is absent from appSettings leaves the matching string property null.
            template.Url = ConfigurationManager.AppSettings["Url"];
            template.Login = ConfigurationManager.AppSettings["Login"];
            template.Password = ConfigurationManager.AppSettings["Password"];
            template.GroupCode = ConfigurationManager.AppSettings["GroupCode"];
            template.Token = ConfigurationManager.AppSettings["Token"];
            template.PaymentAddress = ConfigurationManager.AppSettings["PaymentAddress"];
            template.EmailCompany = ConfigurationManager.AppSettings["EmailCompany"];
            template.SnoCompany = ConfigurationManager.AppSettings["SnoCompany"];
            template.InnCompany = ConfigurationManager.AppSettings["InnCompany"];
            template.NumberCashRegister = ConfigurationManager.AppSettings["NumberCashRegister"];

            String idUserStr = ConfigurationManager.AppSettings["IdUser"];
            Guid idUser = Guid.Empty;
            // A missing or malformed IdUser leaves the property at Guid.Empty. TryParse returns
            // false for null text rather than throwing.
            if (Guid.TryParse(idUserStr, out idUser))
            {
                template.IdUser = idUser;
            }

            String idUserDataStr = ConfigurationManager.AppSettings["IdUserData"];
            Int64 IdUserData = 0;
            // IdUserData stays 0 when the text is absent or is not a 64-bit integer, e.g. "12a" or
            // a number above long.MaxValue.
            if (Int64.TryParse(idUserDataStr, out IdUserData))
            {
                template.IdUserData = IdUserData;
            }

            String tokenDateStr = ConfigurationManager.AppSettings["TokenDate"];
            // TryParse overwrites this DateTime.Now start value even when it fails. Only a
            // successful parse sets TokenDate, which otherwise stays null.
            DateTime tokenDate = DateTime.Now;
            // Parsing uses the current culture, so the stored date text must match that culture's
            // format.
            if (DateTime.TryParse(tokenDateStr, out tokenDate))
            {
                template.TokenDate = tokenDate;
            }

            String sessionDateStr = ConfigurationManager.AppSettings["SessionDate"];
            DateTime sessionDate = DateTime.Now;
            // SessionDate follows the same rule: it stays null unless the stored text parses.
            if (DateTime.TryParse(sessionDateStr, out sessionDate))
            {
                template.SessionDate = sessionDate;
            }

            String idCashSessionGlobalStr = ConfigurationManager.AppSettings["IdCashSessionGlobal"];
            Guid IdCashSessionGlobal = Guid.Empty;
            if (Guid.TryParse(idCashSessionGlobalStr, out IdCashSessionGlobal))
            {
                template.IdCashSessionGlobal = IdCashSessionGlobal;
            }

            return template;

        }

        /// <summary>
        /// Updates the key if it exists, otherwise adds it, then saves the file straight away. Each
        /// call therefore writes to disk, even when several keys are saved in a row.
        /// </summary>
        protected static void SetConfigValue(Configuration config, string key, string value)
        {
            if (config.AppSettings.Settings[key] != null)
            {
                config.AppSettings.Settings[key].Value = value;
            }
            else
            {
                config.AppSettings.Settings.Add(key, value);
            }
            config.Save();
            // Without this refresh, ConfigurationManager.AppSettings keeps serving the cached old
            // value to Load.
            ConfigurationManager.RefreshSection("appSettings");
        }

        /// <summary>
        /// Opens the running executable's own configuration, not a per-user file. The value is
        /// stored exactly as given, so dates, Guids and numbers must already be in a form Load can
        /// parse.
        /// </summary>
        public static void Save(ESetting setting, String value)
        {
            Configuration cfg = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

            switch (setting)
            {
                case ESetting.Url:
                    SetConfigValue(cfg, "Url", value);
                    break;
                case ESetting.Login:
                    SetConfigValue(cfg, "Login", value);
                    break;
                case ESetting.Password:
                    SetConfigValue(cfg, "Password", value);
                    break;
                // The member is spelled GroupCod, but the key written is GroupCode, the one Load
                // reads.
                case ESetting.GroupCod:
                    SetConfigValue(cfg, "GroupCode", value);
                    break;
                case ESetting.Token:
                    SetConfigValue(cfg, "Token", value);
                    break;
                case ESetting.PaymentAddress:
                    SetConfigValue(cfg, "PaymentAddress", value);
                    break;
                case ESetting.EmailCompany:
                    SetConfigValue(cfg, "EmailCompany", value);
                    break;
                case ESetting.SnoCompany:
                    SetConfigValue(cfg, "SnoCompany", value);
                    break;
                case ESetting.InnCompany:
                    SetConfigValue(cfg, "InnCompany", value);
                    break;
                case ESetting.IdUser:
                    SetConfigValue(cfg, "IdUser", value);
                    break;
                case ESetting.IdUserData:
                    SetConfigValue(cfg, "IdUserData", value);
                    break;
                case ESetting.NumberCashRegister:
                    SetConfigValue(cfg, "NumberCashRegister", value);
                    break;
                case ESetting.SessionDate:
                    SetConfigValue(cfg, "SessionDate", value);
                    break;
                case ESetting.IdCashSessionGlobal:
                    SetConfigValue(cfg, "IdCashSessionGlobal", value);
                    break;
                // All and any other unlisted value write nothing and return without error.
                default:
                    break;
            }

        }



    }
}

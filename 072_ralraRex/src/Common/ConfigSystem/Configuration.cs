/*
 * Exposes application settings through static properties and one shared instance. The static
 * constructor reads the connection strings and the reference manager file path from appSettings
 * once, when the type is first used, and stores them in static fields that the read-only
 * properties return. Instance members read their values on demand: the application server URL on
 * every access, and the WinRAR path, which is looked up in the registry, then in appSettings, and
 * cached once found.
 */
using Microsoft.Win32;
using System;
using System.Configuration;

namespace ralraRex.Common.ConfigSystem
{
    public class Configuration
    {
        // Gestion des chaines de connexions
        private static string connectionString = null;
        private static string connectionStringCod = null;
        /// <summary>
        /// This is always the SQL provider, since nothing here assigns the field again.
        /// </summary>
        private static DbProviderType dbProviderType = DbProviderType.SqlDbProvider;
        private static string referenceManagerConfigFile = null;

        // Gestion de l'"instance pattern"
        private static Configuration _instance = new Configuration();
        static Configuration()
        {
            string cs = ConfigurationManager.AppSettings["ConnectionString"];

            // Only whether the setting exists is logged, never its contents.
            Console.WriteLine("static Configuration(). Connection string loaded: {0}", cs != null);
            
            // Only this string goes through AddUserToAppNameInConnectionString after decryption;
            // the Cod string is only decrypted.
            connectionString = MetaData.Core.Utils.AddUserToAppNameInConnectionString(RijndaelSimple2.DecryptWithMarker(cs));
            connectionStringCod = RijndaelSimple2.DecryptWithMarker(ConfigurationManager.AppSettings["ConnectionStringCod"]);
				referenceManagerConfigFile = ConfigurationManager.AppSettings["ReferenceManagerConfigFile"];
        }
        private Configuration()
        {
        }

        public static string ConnectionString
        {
            get
            {
                return connectionString;
            }
        }

        public static string ConnectionStringCod
        {
            get
            {
                return connectionStringCod;
            }
        }

        public static DbProviderType DbProviderType
        {
            get
            {
                return dbProviderType;
            }
        }

        public static string ReferenceManagerConfigFile
        {
            get
            {
                return referenceManagerConfigFile;
            }
        }


        public static Configuration Instance
        {
            get
            {
                if (_instance == null)
                {

                    _instance = new Configuration();
                }
                return _instance;
            }
        }

        public string AppServerUrl
        {
            get
            {
                var result = ConfigurationManager.AppSettings["AppServerUrl"];
                if (result == null || result == string.Empty)
                    return null;
                if (!result.EndsWith("/"))
                    result = result + "/";
                return result;
            }
        }


        private string _winRARPath;

        public string WinRARPath
        {
            get
            {
                // A null result is not cached, so every later access repeats both lookups.
                if (_winRARPath == null)
                    _winRARPath = GetWinRARPath();

                return _winRARPath;
            }
        }

        private static string GetWinRARPath()
        {
            string result = null;
            // try to get winrarpath from registry:
            try
            {
                // Any missing subkey returns null and the next chained call throws; the catch then
                // falls back to appSettings.
                RegistryKey k = Registry.ClassesRoot.OpenSubKey("WinRAR", false).OpenSubKey("shell", false).OpenSubKey("open", false).OpenSubKey("command", false);
                string winrarPath = k.GetValue("", true).ToString();
                // For "\"C:\\Tools\\WinRAR.exe\" \"%1\"", index 1 is C:\Tools\WinRAR.exe; a value
                // without quotes throws and is caught.
                result = winrarPath.Split('"')[1];
            }
            catch
            {
                result = null;
            }

            if (result != null)
                return result;


            // fallback: try to get it from the application settings
            try
            {
                result = ConfigurationManager.AppSettings["WinRARPath"];
            }
            catch
            {
                result = null;
            }

            return result;
        }
    }
}

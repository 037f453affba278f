/*
 * Loads the replication settings from the running program's .config file into static properties,
 * once when the class is first touched and again on each call to Refresh. Refresh reads single
 * values through Utils.GetString and Utils.ConfigPath, then rebuilds ConnectionStringList from the
 * appSettings entries. All values are kept as raw strings, and other code, such as
 * SingleLaunchConfig, converts them on read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;

using ralraRex.MetaData.Core;

namespace ReplicationLib
{
    public class AppConfig
    {
        public static string AppConfigfile { get; private set; }
        public static List<ConnectionStringInfo> ConnectionStringList { get; private set; }

        public static string ConfigFile { get; private set; }
        public static string ConnectionString { get; private set; }
        public static string ResultScriptFolder { get; private set; }
        public static string IsNeedUseLock { get; private set; }
        public static string BeforeExitTimeOutSec { get; private set; }
        /// <summary>
        /// Every property is set to null before Refresh, so keys absent from the file read as null.
        /// An exception from Refresh here reaches callers as a TypeInitializationException on their
        /// first access to any member.
        /// </summary>
        static AppConfig()
        {
            AppConfigfile = null;
            ConnectionStringList = new List<ConnectionStringInfo>();
            ConfigFile = null;
            ConnectionString = null;
            ResultScriptFolder = null;
            IsNeedUseLock = null;
            BeforeExitTimeOutSec = null;

            Refresh(); //загрузить данные в свойства
        }

        //загрузка параметров из конфиг файла. при отсутствии файла функция бросает исключение
        public static void Refresh()
        {
            // The path is the entry assembly's file plus .config, so Repl.exe reads
            // Repl.exe.config.
            AppConfigfile = Assembly.GetEntryAssembly().Location;
            AppConfigfile += ".config";

            if (!File.Exists(AppConfigfile))
                throw new Exception(string.Format("Не найден конфигурационный файл {0}", AppConfigfile));

            XmlDocument xd = new XmlDocument();
            xd.Load(AppConfigfile);
            // An empty ConfigFile or ConnectionString only writes a trace line, so callers must
            // handle null or empty values themselves.
            ConfigFile = Utils.GetString(xd, Utils.ConfigPath("RepConfigFile"));

            if (string.IsNullOrEmpty(ConfigFile))
                System.Diagnostics.Trace.WriteLine("Не задан параметр [ConfigFile] в конфигурационном файле");

            ConnectionString = Utils.GetString(xd, Utils.ConfigPath("ConnectionString"));

            if (string.IsNullOrEmpty(ConnectionString))
                System.Diagnostics.Trace.WriteLine("Не задан параметр [ConnectionString] в конфигурационном файле");

            ResultScriptFolder = Utils.GetString(xd, Utils.ConfigPath("ResultScriptFolder"));
            IsNeedUseLock = Utils.GetString(xd, Utils.ConfigPath("IsNeedUseLock"));
            BeforeExitTimeOutSec = Utils.GetString(xd, Utils.ConfigPath("BeforeExitTimeOutSec"));

            //А тут параметры подключения к реплицируемым базам
            ConnectionStringList.Clear();
            // Keys are matched by prefix, so the plain ConnectionString key read above is also
            // added to the list, as are ConnectionString1, ConnectionString2 and so on.
            foreach (XmlNode xn in xd.SelectNodes("//appSettings/add/@key"))
            {
                var keyName = Utils.GetString(xn, ".");

                if (keyName.StartsWith("ConnectionString"))
                {
                    // Goes up from the key attribute to its add element and reads that element's
                    // value attribute. An entry with no value attribute is skipped.
                    var connectionStringNode = xn.SelectSingleNode(@"../@value");
                    if (connectionStringNode != null)
                    {
                        var csi = new ConnectionStringInfo(connectionStringNode.InnerText);
                        ConnectionStringList.Add(csi);
                    }
                }
            }
        }
    }
}

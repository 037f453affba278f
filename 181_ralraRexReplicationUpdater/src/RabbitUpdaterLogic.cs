/*
 * Applies an update package. It looks for update.zip in the parent of the executable's folder and
 * extracts it into a fresh _unzipped folder beside the executable. Every non-.sql file is copied
 * into the parent folder or a named subfolder of it. The .sql files then run in name order as
 * GO-separated batches against the application database. The archive is deleted only after all of
 * this succeeds, so any exception leaves it in place. UpdateUpdater runs the same update, then
 * writes a config holding the connection string if the destination has none.
 */
using NLog;
using System;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using System.Linq;
using System.Text.RegularExpressions;
using Ionic.Zip;
using ralraRex.Replication.Common;

using Dapper;
using System.Configuration;
using ralraRex.Replication.Domain.DAL;

namespace ralraRex.Replication.Updater
{
    public class RabbitUpdaterLogic
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        private static readonly string UnzippedFolder = "_unzipped";
        private static readonly string UpdateFileName = "update.zip";

        public static void Update(string destSubDirectory)
        {
            var executingAssemblyPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            var parentFolderPath = Directory.GetParent(executingAssemblyPath).FullName;

            // Rejecting '..' and separators keeps the destination a direct child of the parent
            // folder; an empty name passes and means the parent itself.
            if (destSubDirectory.Contains("..") || destSubDirectory.Contains("/") || destSubDirectory.Contains("\\"))
            {
                throw new Exception("Параметр с директорией назначения не должен содержать следующие подстроки: '..', '/', '\\'");
            }
            var updateFilePath = Path.Combine(parentFolderPath, UpdateFileName); 
            if (File.Exists(updateFilePath))
            {
                var unzippedFolderPath = Path.Combine(executingAssemblyPath,UnzippedFolder);
                // Removing the old extraction keeps stale files from an earlier package from being
                // copied or run again.
                if (Directory.Exists(unzippedFolderPath))
                {
                    Log.Info("Удаляем папку [{0}]", unzippedFolderPath);
                    Directory.Delete(unzippedFolderPath, true);
                }
                if (!Directory.Exists(unzippedFolderPath))
                {
                    Log.Info("Создаем папку [{0}]", unzippedFolderPath);
                    Directory.CreateDirectory(unzippedFolderPath);
                }
                Log.Info("Распаковываем архив с обновлением.");
                using (ZipFile zip = new ZipFile(updateFilePath))
                {
                    zip.ExtractAll(unzippedFolderPath,ExtractExistingFileAction.OverwriteSilently);
                }
                // Only top-level files are taken, so anything in folders inside the archive is
                // neither copied nor run.
                var files = Directory.GetFiles(unzippedFolderPath);
                var destFiles = files.Where(f=> !Path.GetExtension(f).Equals(".sql", StringComparison.InvariantCultureIgnoreCase));
                if (destFiles!=null && destFiles.Any())
                {
                    Log.Info("Копируем новые файлы в каталог [{0}]", parentFolderPath);
                    foreach (var f in destFiles)
                    {
                        // For parent C:\App, subfolder Service and file a.dll this gives
                        // C:\App\Service\a.dll; the subfolder must already exist, or File.Copy
                        // throws.
                        var destFilePath = Path.Combine(parentFolderPath, destSubDirectory, Path.GetFileName(f));

                        Log.Info("Копируем файл из [{0}] в [{1}]", f, destFilePath);
                        File.Copy(f, destFilePath, true);
                    }
                }
                var scriptFiles = files.Where
                                          (
                                             f => Path.GetExtension(f).Equals(".sql", StringComparison.InvariantCultureIgnoreCase)
                                         );
                if (scriptFiles != null && scriptFiles.Any())
                {
                    Log.Info("Применяем скрипты на БД");
                    // Batches run one by one without a transaction, so a failing batch stops the
                    // update after earlier batches are already applied.
                    using (var connection = new SqlConnection(DbAccessor.ConnectionStringApp))
                    {
                        // Default string ordering: 001_a.sql runs before 002_b.sql, but 10.sql
                        // sorts before 2.sql.
                        foreach (var s in scriptFiles.OrderBy(script => script))
                        {
                            Log.Info("Применение скрипта на БД [{0}]", s);
                            var text = File.ReadAllText(s);
                            // Splits on lines that hold only "go" in any case, with CRLF or LF endings
                            // or at the end of the file; blank batches are skipped.
                            var splitted = Regex.Split(text, @"^[ \t]*go[ \t]*\r?$", RegexOptions.Multiline | RegexOptions.IgnoreCase)
                                                .Where(b => !string.IsNullOrWhiteSpace(b)).ToArray();
                            foreach (var cmd in splitted)
                            {
                                Log.Debug(cmd);
                                // Each batch gets up to 600 seconds.
                                var affectedRows = connection.Execute(cmd, commandTimeout: 600);
                            }
                        }
                    }
                }

                // Reached only when copying and every script succeeded.
                File.Delete(updateFilePath);
                Log.Info("Обновление завершено успешно");
            }
            else
            {
                Log.Info("Не найден файл с обновлением [{0}]", updateFilePath);
            }
        }

        /// <summary>
        /// Relies on Update throwing first on a bad subfolder name, before the path below is built.
        /// </summary>
        public static void UpdateUpdater(string subDirectory)
        {
            Update(subDirectory);
            var executingAssemblyPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            var parentFolderPath = Directory.GetParent(executingAssemblyPath).FullName;

            //решения конфликта фаил занят AppDomain watcher
            var destUpdaterConfigPath = Path.Combine(parentFolderPath, subDirectory, "ralraRex.Replication.Updater.exe.config");
            // An existing config is left untouched; only a missing one is created.
            if (!File.Exists(destUpdaterConfigPath))
            {
                RecreateUpdaterConfig(destUpdaterConfigPath);
            }
        }

        /// <summary>
        /// Opens the given path as an exe config and saves it in full with a ConnectionString app
        /// setting taken from DbAccessor.ConnectionStringApp.
        /// </summary>
        private static void RecreateUpdaterConfig(string dstFilePath)
        {
            var configFileMap = new ExeConfigurationFileMap { ExeConfigFilename = dstFilePath };
            var config = ConfigurationManager.OpenMappedExeConfiguration(configFileMap, ConfigurationUserLevel.None);

            config.AppSettings.Settings.Add("ConnectionString", DbAccessor.ConnectionStringApp);
            config.Save(ConfigurationSaveMode.Full);
        }
    }
}

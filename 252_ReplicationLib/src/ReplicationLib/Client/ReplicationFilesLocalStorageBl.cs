/*
 * Reads the local repository folder from REPLICATION_ERROR_SETTINGS, gathers the files under it
 * that match one or more name patterns, and deletes them, logging each step. The calls must come
 * in order. GetLocalStorageInfo sets LocalStoragePath and empties the list, AddFiles is called
 * once per pattern to grow it, and ClearLocalStorage deletes what was gathered and empties the
 * list again.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using Dapper;
using ralraRex.Replication;

namespace ReplicationLib.Client
{
    /// <summary>
    /// Очистка локального хранилища репликации: папка берётся из настроек ошибок репликации
    /// (REPLICATION_ERROR_SETTINGS.LOCAL_REPOSITORY_FOLDER), файлы отбираются по шаблонам
    /// имён во всех её подпапках и удаляются.
    /// </summary>
    public class ReplicationFilesLocalStorageBl
    {
        private readonly SqlConnection connection;
        /// <summary>
        /// Paths gathered by all AddFiles calls since the last GetLocalStorageInfo or
        /// ClearLocalStorage.
        /// </summary>
        private readonly List<string> files = new List<string>();

        public ReplicationFilesLocalStorageBl(SqlConnection connection)
        {
            this.connection = connection;
        }

        public string LocalStoragePath { get; private set; }

        public void GetLocalStorageInfo()
        {
            // ExecuteScalar takes the first column of the first row; with no settings row the path
            // is null, and AddFiles then adds nothing.
            LocalStoragePath = connection.ExecuteScalar<string>("SELECT LOCAL_REPOSITORY_FOLDER FROM dbo.REPLICATION_ERROR_SETTINGS");
            files.Clear();
            ReplicationUtils.WriteLog("Локальное хранилище: {0}", LocalStoragePath);
        }

        public void AddFiles(string searchPattern)
        {
            // An unset or missing folder leaves the list as it is, so ClearLocalStorage deletes
            // only what earlier patterns found.
            if (string.IsNullOrEmpty(LocalStoragePath) || !Directory.Exists(LocalStoragePath))
                return;
            foreach (string file in Directory.GetFiles(LocalStoragePath, searchPattern, SearchOption.AllDirectories))
            {
                // A file that matches two patterns, say "*.xml" and "*.*", is kept once and so is
                // deleted once.
                if (!files.Contains(file))
                    files.Add(file);
            }
        }

        public void ClearLocalStorage()
        {
            ReplicationUtils.WriteLog("Файлов к удалению: {0}", files.Count);
            foreach (string file in files)
            {
                ReplicationUtils.WriteLog("Удаление файла {0}", file);
                ReplicationUtils.DeleteFile(file);
            }
            files.Clear();
        }
    }
}

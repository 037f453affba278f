/*
 * Applies SQL script files and maintenance commands to SQL Server databases. Run turns each file
 * into a Batch of GO-separated parts. For a file named with END_SCRIPT_, it asks the database
 * whether the file still needs running, passes the batch to the central Execute loop, then records
 * it. Execute opens its own connection, applies session settings, relays server messages through
 * Notify and reruns failed parts in further passes while the failure count keeps falling. Backup,
 * restore, copy, drop, user-mode and version methods each build a statement and run it on a fresh
 * connection.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;
using System.Text.RegularExpressions;
using System.Data.SqlClient;
using System.Data;
using ralraRex.MetaData.Core;
using System.IO;
using ralraRex.Hosts;
using System.Globalization;

namespace ralraRex.ServerScriptUtils
{
    public class ScriptRunner
    {
        /// <summary>
        /// Sent once per connection in Execute before any part. SET options last for the session,
        /// so every later part on that connection runs with them.
        /// </summary>
        private const string
#region src
        ConfigureEnvScript = 
@"SET QUOTED_IDENTIFIER ON
SET NOCOUNT ON";
#endregion

        /// <summary>
        /// Optional sink for progress and server messages; when it is null, OnNotify drops them.
        /// </summary>
        public Action<string> Notify;

        /// <summary>
        /// The message is a composite format string, so literal braces in it must be doubled. The
        /// handler in Execute passes server text as a parameter to "{0}", which keeps braces in
        /// that text from being parsed.
        /// </summary>
        private void OnNotify(string message, params object[] parameters)
        {
            if (Notify != null)
                Notify(string.Format(message, parameters));
        }

        /// <summary>
        /// Doubles closing brackets so the value stays inside a [..] identifier: "a]b" becomes
        /// "a]]b". Null passes through as null.
        /// </summary>
        private static string EscapeName(string value)
        {
            return value == null ? null : value.Replace("]", "]]");
        }

        /// <summary>
        /// Doubles single quotes for use inside a '..' literal: "a'b" becomes "a''b". Null passes
        /// through as null.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// The database is read from the opened connection, so it is the catalog named in the
        /// connection string or the login's default. ROLLBACK IMMEDIATE ends other sessions' open
        /// transactions. The command runs directly, without the Execute loop, session settings or
        /// message relay.
        /// </summary>
        public void SetSingleUserMode(string connectionString)
        {
#region src
            const string
                template =
@"ALTER DATABASE [{0}] SET SINGLE_USER WITH ROLLBACK IMMEDIATE";
#endregion
            using (var connection = new SqlConnection(connectionString))
            {
                connection.Open();
                var dbName = connection.Database;
                var sql = string.Format(template, EscapeName(dbName));
                OnNotify("Переключение БД {0} в однопользовательский режим", dbName);
                using (var command = new SqlCommand(sql, connection))
                {
                    ExecuteNonQuery(command);
                }
                OnNotify("Переключение БД {0} в однопользовательский режим завершено.", dbName);
            }
        }

        /// <summary>
        /// Mirrors SetSingleUserMode: the database is found the same way and the command runs
        /// directly, without the retry loop.
        /// </summary>
        public void SetMultiUserMode(string connectionString)
        {
#region src
            const string
                template =
@"ALTER DATABASE [{0}] SET MULTI_USER";
#endregion
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();
                var dbName = connection.Database;
                var sql = string.Format(template, EscapeName(dbName));
                OnNotify("Переключение БД {0} в многопользовательский режим", dbName);
                using (var command = new SqlCommand(sql, connection))
                {
                    ExecuteNonQuery(command);
                }
                OnNotify("Переключение БД {0} в многопользовательский завершено", dbName);
            }
        }

        /// <summary>
        /// Builds the backup name from the catalog and a 14-digit local timestamp in the pattern
        /// yyyyMMddHHmmss. Catalog Shop and folder D:\bak give D:\bak\Shop_&lt;stamp&gt;.dat, and
        /// Shop_&lt;stamp&gt; is returned as the name for a restored copy. The server writes the
        /// file, so the path must be valid on the server machine.
        /// </summary>
        public void BackupDb(string connectionString, string backupFolder, out string backupDbName, out string backupFile, out string backupFileSuffix)
        {
#region src
            const string 
                template =
@"
BACKUP DATABASE [{0}] TO DISK = '{1}' WITH STATS";
#endregion
            var conStrBuilder = new SqlConnectionStringBuilder(connectionString);
            backupFileSuffix = string.Format("{0:yyyyMMddHHmmss}", DateTime.Now);
            backupDbName = string.Format("{0}_{1}", conStrBuilder.InitialCatalog, backupFileSuffix);
            backupFile = Path.Combine(backupFolder, string.Format("{0}.dat", backupDbName));
            var sql = string.Format(template, EscapeName(conStrBuilder.InitialCatalog), EscapeLiteral(backupFile));
            var batch = new Batch(string.Empty);
            batch.Scripts.Add(sql);
            // Runs from tempdb rather than the database being backed up. With wait set, the
            // command has no timeout, and STATS progress lines reach Notify through the
            // InfoMessage handler.
            Execute(connectionString, batch, "tempdb", true, ExecuteNonQuery);
        }

        /// <summary>
        /// Reads the server's configured backup directory through xp_instance_regread. The value is
        /// in the second result column and the last row read wins; an empty string comes back when
        /// no row is returned.
        /// </summary>
        private string GetDefaultBackupFolder(string connectionString)
        {
#region src
            const string 
                sql =
@"EXECUTE [master].dbo.xp_instance_regread N'HKEY_LOCAL_MACHINE', N'SOFTWARE\Microsoft\MSSQLServer\MSSQLServer', N'BackupDirectory'";
#endregion
            var result = string.Empty;
            Execute(connectionString, sql, command =>
                {
                    using (var reader = command.ExecuteReader()) 
                    {
                        while (reader.Read())
                        {
                            result = reader.GetString(1);
                        }
                    }
                });
            return result;
        }

        public string RestoreDb(string connectionString, string backupFolder, string dbName, string backupFile, string fileNameSuffix, bool move = true)
        {
            // An empty folder means the server's default backup directory, which then also
            // receives the moved data and log files.
            if (string.IsNullOrEmpty(backupFolder))
                backupFolder = GetDefaultBackupFolder(connectionString);
            
            var conStrBuilder = new SqlConnectionStringBuilder(connectionString);
            
            var backupFiles = new List<BackupFile>();
#region src
            const string 
                template1 =
@"
RESTORE FILELISTONLY 
FROM DISK = '{0}'
";
#endregion
            var batch = new Batch(string.Empty);
            var sql = string.Format(template1, EscapeLiteral(backupFile));
            batch.Scripts.Add(sql);
            // RESTORE FILELISTONLY returns one row per file in the backup: the logical name in
            // column 0 and the original physical path in column 1, of which only the file name is
            // kept.
            Execute(connectionString, batch, "tempDb", true, command =>
                {
                    var reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        var dbFile = reader.GetString(0);
                        var dbFileName = Path.GetFileName(reader.GetString(1));
                        backupFiles.Add(new BackupFile(dbFile, dbFileName));
                    }
                });
            // Without file rows there is nothing to MOVE, so the restore stops here with an
            // exception.
            if (backupFiles.Count == 0)
                throw new Exception("В файле с резервой копией не найдены файлы");

            // A non-empty suffix gets a leading underscore; null or empty leaves file names
            // unchanged.
            if (!string.IsNullOrEmpty(fileNameSuffix))
                fileNameSuffix = string.Format("_{0}",fileNameSuffix);
            
#region src
            const string
                template2 =
@"
RESTORE DATABASE [{0}] 
FROM DISK = '{1}' WITH REPLACE, STATS 
";
#endregion
            // REPLACE lets the restore overwrite an existing database named dbName.
            sql = string.Format(template2, EscapeName(dbName), EscapeLiteral(backupFile));
            var sb = new StringBuilder(sql);
            // Each MOVE clause extends the WITH list and places one file in backupFolder with the
            // suffix before its extension: C:\data\Shop.mdf with suffix 2 becomes
            // <backupFolder>\Shop_2.mdf. With move false, the server restores to the paths stored
            // in the backup.
            if (move)
            {
                string fileName, extension, dbFileName;
                foreach (var fileInfo in backupFiles)
                {
                    fileName = Path.GetFileNameWithoutExtension(fileInfo.DbFileName);
                    extension = Path.GetExtension(fileInfo.DbFileName);
                    dbFileName = string.Format("{0}{1}{2}", fileName, fileNameSuffix, extension);
                    sb.AppendLine(string.Format(", MOVE '{0}' TO '{1}'", EscapeLiteral(fileInfo.DbFile), EscapeLiteral(Path.Combine(backupFolder, dbFileName))));
                }
            }

            batch = new Batch(string.Empty);
            batch.Scripts.Add(sb.ToString());
            Execute(connectionString, batch, "tempdb", true, ExecuteNonQuery);
            
            // Returns the input connection string pointed at the restored database.
            conStrBuilder.InitialCatalog = dbName;
            return conStrBuilder.ConnectionString;
        }

        /// <summary>
        /// Backs up the connection's database and restores it as &lt;catalog&gt;_&lt;stamp&gt;,
        /// moving its files into backupFolder with the same stamp in their names so they differ
        /// from the source file names. The returned connection string targets the copy.
        /// </summary>
        public string CopyDb(string connectionString, string backupFolder)
        {
            string backupDbName, backupFile, backupFileSuffix;
            BackupDb(connectionString, backupFolder, out backupDbName, out backupFile, out backupFileSuffix);
            return RestoreDb(connectionString, backupFolder, backupDbName, backupFile, backupFileSuffix);
        }

        /// <summary>
        /// The connection opens on the target catalog and then switches to master, so the DROP is
        /// not issued from inside the database being dropped.
        /// </summary>
        public void DropDb(string connectionString)
        {
#region src
            const string
                template =
@"DROP DATABASE [{0}]";
#endregion
            var conStrBuilder = new SqlConnectionStringBuilder(connectionString);
            var sql = string.Format(template, EscapeName(conStrBuilder.InitialCatalog));
            var batch = new Batch(string.Empty);
            batch.Scripts.Add(sql);
            Execute(connectionString, batch, "master", true, ExecuteNonQuery);
        }

        /// <summary>
        /// The command text runs as one part, not split on GO, in the connection's own database and
        /// with no timeout. The callback decides how the command is executed and can read its
        /// results.
        /// </summary>
        public void Execute(string connectionString, string command, Action<SqlCommand> execute)
        {
            var batch = new Batch(string.Empty);
            batch.Scripts.Add(command);
            Execute(connectionString, batch, null, true, execute);
        }

        /// <summary>
        /// Core runner shared by the other methods. It opens a fresh connection, optionally
        /// switches database, relays server messages and applies the session settings. It then runs
        /// the batch parts in order through the callback, collects parts that raise SqlException
        /// and reruns only those in the next pass.
        /// </summary>
        protected void Execute(string connectionString, Batch batch, string dbName, bool wait, Action<SqlCommand> execute)
        {
            using (var connection = new SqlConnection(connectionString))
            {
                connection.Open();
                
                // Null or empty dbName keeps the database from the connection string.
                if (!string.IsNullOrEmpty(dbName))
                    connection.ChangeDatabase(dbName);
                
                Exception exception = null;
                
                var exceptionBuilder = new StringBuilder();

                // Severity 10 and below covers PRINT output and STATS progress, which are relayed
                // as they are; higher classes are relayed with their class number appended.
                connection.InfoMessage += (sender, e) =>
                {
                    foreach (SqlError infoMessage in e.Errors)
                    {
                        if (infoMessage.Class <= 10)
                        {
                            OnNotify("{0}", infoMessage.Message);
                        }
                        else
                        {
                            OnNotify("{0}Class={1}", infoMessage.Message, infoMessage.Class);
                            exceptionBuilder.AppendLine(infoMessage.Message);
                        }
                    }
                };

                var command = new SqlCommand(ConfigureEnvScript, connection);
                command.ExecuteNonQuery();

                // failedScriptFiles holds the parts to run in the current pass, at first every
                // part in file order; newFailedScripts collects the parts that fail in that pass.
                var failedScriptFiles = new List<string>();
                var newFailedScripts = new List<string>();

                failedScriptFiles.AddRange(batch.Scripts);
                
                string lastFailedScript = string.Empty;

                // quantity is the failure count of the previous pass (0 before the first), and
                // maxPasses caps the number of passes.
                var quantity = 0;
                var maxPasses = 25;
                var pass = 0;
                var oldPercent = 0;

                do
                {
                    pass++;
                    if (pass > 1)
                        OnNotify("Проход: {0}", pass);

                    for (int i = 0; i < failedScriptFiles.Count; i++)
                    {
                        // Integer progress in tenths: with 40 parts and i = 13, 1300 / 40 = 32 and
                        // 32 / 10 = 3, reported as 30%. A value is reported only when it rises, so
                        // 0% is never shown and each step shows at most once per pass.
                        var percent = i * 100 / failedScriptFiles.Count / 10;
                        if (percent > oldPercent)
                        {
                            oldPercent = percent;
                            OnNotify("Обновление БД: {0}%", oldPercent * 10);
                        }

                        var scriptText = failedScriptFiles[i];

                        // Set before every part. A failure here is only reported and does not stop
                        // the part.
                        SetReplicationContextOn(connection);

                        var sqlCommand = new SqlCommand(scriptText, connection);
                        // wait true gives CommandTimeout 0, meaning no limit; false gives 1800
                        // seconds.
                        sqlCommand.CommandTimeout = !wait ? 1800 : 0;
                        try
                        {
                            // Only SqlException is caught and queued for another pass. Any other
                            // exception leaves the method, and the using block closes the
                            // connection.
                            execute(sqlCommand);
                        }
                        catch (SqlException ex)
                        {
                            exception = ex;
                            newFailedScripts.Add(scriptText);
                            lastFailedScript = scriptText;
                        }
                    }

                    if (newFailedScripts.Count == 0)
                        break;

                    // Stops with an error when a pass fails as many parts as the one before or
                    // more, or once more than 25 passes have run (&& binds before ||). A one-part
                    // batch that keeps failing is tried twice: pass 1 sets quantity to 1, and pass
                    // 2 fails 1 again and throws. Failure counts of 5, 3, 3 throw on pass 3. The
                    // message carries the last SqlException text, the batch file name and the last
                    // failed part.
                    if (quantity > 0 && quantity <= newFailedScripts.Count || pass > maxPasses)
                        throw new Exception(string.Format("{0}\r\nФайл: {1}\r\nСодержимое:\r\n{2}", exception.Message, batch.FileName, lastFailedScript));

                    quantity = newFailedScripts.Count;

                    // Parts that succeeded are not run again. The next pass repeats only the
                    // failed ones in their original order, with progress restarting from zero.
                    failedScriptFiles.Clear();

                    failedScriptFiles.AddRange(newFailedScripts);
                    newFailedScripts.Clear();
                    oldPercent = 0;
                }
                while (true);
            }

            // Reached only after a pass with no failures, once the connection is closed.
            OnNotify("Обновление БД: {0}%", 100);
        }

        /// <summary>
        /// Calls USP_CONTEXT_SET_REPLICATION_CONTEXT 1 only when both it and USP_CONTEXT_SET_VALUE
        /// exist, so databases without them skip the call. Any exception is reported through Notify
        /// with the database name, a newline and the exception text, and is never thrown.
        /// </summary>
        private void SetReplicationContextOn(SqlConnection con)
        {
#region src
            const string
                sqlSetReplicationContext =
@"if(object_id('USP_CONTEXT_SET_VALUE') is not null and object_id('USP_CONTEXT_SET_REPLICATION_CONTEXT') is not null) EXEC USP_CONTEXT_SET_REPLICATION_CONTEXT 1";
#endregion
            var command = new SqlCommand(sqlSetReplicationContext, con);
            try
            {
                command.ExecuteNonQuery();
            }
            catch(Exception ex)
            {
                OnNotify(@"Ошибка установки контекста репликации [EXEC USP_CONTEXT_SET_REPLICATION_CONTEXT 1] для БД {2}{1}{0}", ex.ToString(), Environment.NewLine, con.Database);
            }
            finally
            {
                command.Dispose();
            }
        }

        /// <summary>
        /// Runs one statement on a new connection outside the Execute loop: no session settings, no
        /// message relay, no retry, and the default 30-second command timeout.
        /// </summary>
        public void ExecuteNonQuery(string connectionString, string query)
        {
            using (var connection = new SqlConnection(connectionString))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = query;
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Returns the first column of the first row, null when there are no rows, and DBNull.Value
        /// for a SQL NULL. It uses the same plain connection as ExecuteNonQuery.
        /// </summary>
        public object ExecuteScalar(string connectionString, string query)
        {
            object result = null;

            using (var connection = new SqlConnection(connectionString))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = query;

                    result = command.ExecuteScalar();
                }
            }

            return result;
        }

        /// <summary>
        /// Default callback for Execute: runs the command and ignores its result.
        /// </summary>
        protected void ExecuteNonQuery(SqlCommand command)
        {
            command.ExecuteNonQuery();
        }

        /// <summary>
        /// Runs a batch in the connection's own database with no timeout.
        /// </summary>
        protected void Execute(string connectionString, Batch script)
        {
            Execute(connectionString, script, null, true, ExecuteNonQuery);
        }

        public void Run(string connectionString, string[] scripts, string localDir)
        {
            var batches = SplitToBatches(scripts);

            foreach (var batch in batches)
            {
                if (batch.Scripts.Count == 0)
                    continue;
                
                var fileName = string.IsNullOrEmpty(batch.FileName) ? "<Без имени>" : batch.FileName;

                var fulFileName = !string.IsNullOrEmpty(localDir) ? fileName.Replace(localDir, "") : Path.GetFileName(fileName);

                // The run is recorded only after Execute returns. If any part still fails, Execute
                // throws, the file is not recorded and the later files in the list are not run.
                if (IsNeedExecuteScript(connectionString, batch))
                {
                    OnNotify("Скрипт {0} выполняется", fulFileName);
                    Execute(connectionString, batch);
                    OnNotify("Скрипт {0} выполнен", fulFileName);
                    LoginToDbExecuteScript(connectionString, batch);
                }
            }
        }
        
        /// <summary>
        /// Matches a line holding only GO and optional whitespace, in any letter case. Multiline
        /// makes ^ and $ work per line, so "go" splits but "GO 5" or "GO -- x" does not.
        /// </summary>
        readonly Regex splitExpression = new Regex(@"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase);

        /// <summary>
        /// Reads every file fully before anything runs, so an unreadable file fails the whole Run
        /// call before any database change.
        /// </summary>
        protected List<Batch> SplitToBatches(string[] fileNameOfScripts)
        {
            var batches = new List<Batch>();
            string script;
            foreach (var fileName in fileNameOfScripts)
            {
                // Files are decoded as Windows-1251, whatever their actual encoding.
                using (var stream = new StreamReader(fileName, Encoding.GetEncoding(1251)))
                {
                    script = stream.ReadToEnd();
                } 
                // нормализация перевода строки
                script = script.Replace("\r\n", "\r").Replace("\n", "\r").Replace("\r", "\r\n");
                
                // The replacements above turn CRLF, lone LF and lone CR all into CRLF before
                // splitting. Each piece is trimmed and empty pieces are dropped, so blank lines
                // and repeated GO lines add no parts and do not change the hash.
                var items = splitExpression.Split(script);

                var batch = new Batch(fileName);

                foreach (var item in items)
                {
                    var i = item.Trim();
                    
                    if (!string.IsNullOrEmpty(i))
                        batch.Scripts.Add(i);
                }

                batches.Add(batch);
            }
            return batches;
        }

        /// <summary>
        /// True only when dbo.FN_REPLICATION_IS_ACTIVE returns a non-null bit set to 1, read as
        /// bool true. Any other value, or any exception such as a missing function, gives false.
        /// </summary>
        public bool HasReplication(string connectionString)
        {
#region src
            const string 
                sql =
@"SELECT dbo.FN_REPLICATION_IS_ACTIVE()";
#endregion
            var batch = new Batch(string.Empty);
            batch.Scripts.Add(sql);
            try
            {
                object result = null;
                Execute(connectionString, batch, null, true, command => result = command.ExecuteScalar());
                return result != null && 
                    result != DBNull.Value &&
                    (result is bool) && (bool)result;
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// The query reads DB_VERSION and DB_VERSION_DATE from sys_option as row a = 0. When a
        /// patches table exists, dynamic SQL appends its rows as a = 1, so the main version comes
        /// first. PRINT sends the built query text to Notify.
        /// </summary>
        public VersionFile DbVersion(string connectionString)
        {
#region src
            const string
                sql =
@"
declare @script varchar(max)
set @script = '
select
    a.version,
    a.date
from
(
    select
        a = 0,
        [version] = (select top 1 [value] from [sys_option] where [code]=''DB_VERSION''),
        [date] = (select top 1 [value] from [sys_option] where [code]=''DB_VERSION_DATE'')
/*patches*/        
) a
order by a.a asc'

if (object_id('patches') is not null) begin
    set @script = replace(@script, '/*patches*/',
'    
    union all
    select
        a = 1,
        [version],
        [date]
    from [patches]'
)
end

print @script
exec(@script)
";
#endregion
            var verions = new List<DatedVersionNumber2>();
            Execute(connectionString, sql, command =>
                    {
                        using (var reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // Rows with a NULL version are skipped. A date must be in the
                                // sortable "s" form yyyy-MM-ddTHH:mm:ss; NULL or any other text
                                // becomes DateTime.MinValue.
                                if (!reader.IsDBNull(0))
                                {
                                    var version = reader.GetString(0);
                                    DateTime date;
                                    if (reader.IsDBNull(1) || !DateTime.TryParseExact(reader.GetString(1), "s", null, System.Globalization.DateTimeStyles.None, out date))
                                        date = DateTime.MinValue;
                                    verions.Add(new DatedVersionNumber2(new VersionNumber2(version), date));
                                }
                            }
                        }
                    });
            return VersionFile.CreateFrom(verions.ToArray());
        }

        public void MergeDbVersion(KeyValuePair<DatedVersionNumber2, VersionedPathType> kvp, string connectionString)
        {
#region src
            const string
                sql =
@"
update sys_option set
    value = @version
where code='DB_VERSION'
and @update_type='Update'

update sys_option set
    value = @date
where code='DB_VERSION_DATE'
and @update_type='Update'

delete 
from patches
where @update_type='Update'

update patches set
    date = @date
where version = @version
and @update_type='Patch'

insert into patches(
    version,
    date
)
select
    @version,
    @date
where @update_type='Patch'
and not exists (select null from patches where version=@version)
";
#endregion
            Execute(connectionString, sql, command =>
                    {
                        command.CommandType = CommandType.Text;
                        // Parameters are added inside the callback because Execute builds a new
                        // SqlCommand for each attempt. The date uses the "s" format that DbVersion
                        // parses.
                        command.Parameters.Add(new SqlParameter("@update_type", SqlDbType.VarChar)).Value = kvp.Value.ToString();
                        command.Parameters.Add(new SqlParameter("@version", SqlDbType.VarChar)).Value = kvp.Key.VersionNumber.ToString();
                        command.Parameters.Add(new SqlParameter("@date", SqlDbType.VarChar)).Value = kvp.Key.Date.ToString("s");
                        command.ExecuteNonQuery();
                    });
        }

        /// <summary>
        /// One row of RESTORE FILELISTONLY: the logical file name and the physical file name
        /// without its directory.
        /// </summary>
        internal class BackupFile
        {
            private string dbFile;
            private string dbFileName;

            public BackupFile(string dbFile, string dbFileName)
            {
                this.dbFile = dbFile;
                this.dbFileName = dbFileName;
            }

            public string DbFile
            {
                get { return dbFile; }
            }

            public string DbFileName
            {
                get { return dbFileName; }
            }
        }

        /// <summary>
        /// Only files whose full path contains END_SCRIPT_, in any case and including directories,
        /// are checked; all others always run. USP_UPDATE_SCRIPTS_EXISTS gets the bare file name
        /// and Batch.Hash, and a return value of 0 means the script is run.
        /// </summary>
        private bool IsNeedExecuteScript(string aConnectionString, Batch aBatch)
        {
            var i = aBatch.FileName.IndexOf("END_SCRIPT_", StringComparison.OrdinalIgnoreCase);
            if (i < 0)
                return true;

            int result;

            using (var connection = new SqlConnection(aConnectionString))
            {
                connection.Open();

                var command = new SqlCommand("USP_UPDATE_SCRIPTS_EXISTS", connection);
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.Add("@FILE_NAME", SqlDbType.NVarChar).Value = Path.GetFileName(aBatch.FileName);
                command.Parameters.Add("@DATA_HASH", SqlDbType.NVarChar).Value = aBatch.Hash;
                command.Parameters.Add("@RETURN_VALUE", System.Data.SqlDbType.Int, 4).Direction = ParameterDirection.ReturnValue;
                command.ExecuteNonQuery();
                result = (int)command.Parameters["@RETURN_VALUE"].Value;
            }
            return result == 0;
        }

        /// <summary>
        /// Uses the same END_SCRIPT_ test, then stores the bare file name and the hash through
        /// USP_UPDATE_SCRIPTS_SAVE. These are the same pair that IsNeedExecuteScript sends to
        /// USP_UPDATE_SCRIPTS_EXISTS.
        /// </summary>
        private void LoginToDbExecuteScript(string aConnectionString, Batch aBatch)
        {
            var i = aBatch.FileName.IndexOf("END_SCRIPT_", StringComparison.OrdinalIgnoreCase);
            if (i < 0)
                return;

            using (var connection = new SqlConnection(aConnectionString))
            {
                connection.Open();

                var command = new SqlCommand("USP_UPDATE_SCRIPTS_SAVE", connection);
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.Add("@FILE_NAME", SqlDbType.NVarChar).Value = Path.GetFileName(aBatch.FileName);
                command.Parameters.Add("@DATA_HASH", SqlDbType.NVarChar).Value = aBatch.Hash;
                command.ExecuteNonQuery();
            }
        }
    }
}

/*
 * Shows a dialog that asks for a target file, then runs a full SQL Server BACKUP DATABASE of the
 * database named in the application's connection string. The parameterless Backup only collects
 * the file name and passes it to Backup(string), which does the server work. Server info messages
 * from the backup are sent to the log.
 */
using System;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using System.Data;
using System.Data.SqlClient;

namespace ralraRex.Client.Core
{
    /// <summary>
    /// Класс для выполнения операции backup
    /// </summary>
    public class DoBackup
    {
        /// <summary>
        /// Метод выполнения операции Backup
        /// </summary>
        /// <returns>True - операция прошла - False - отмена операции</returns>
        public static bool Backup()
        {
            string fileName;
            using (var form = new DoBackupForm())
            {
                // Any dialog result other than OK cancels with false, and no connection is opened.
                if (form.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }
                fileName = form.FileName;
            }

            return Backup(fileName);
        }

        /// <summary>
        /// Метод выполнения операции Backup
        /// </summary>
        /// <param name="fileName">Файл назначения</param>
        /// <returns>True - операция прошла - False - отмена операции</returns>
        public static bool Backup(string fileName)
        {
            DataService_BL bl = new DataService_BL();
            var info = new ConnectionStringInfo(bl.ConnectionString);
            // Doubles every closing bracket so the name stays one bracket-quoted identifier, e.g.
            // a]b becomes [a]]b].
            var database = info.Database == null ? null : info.Database.Replace("]", "]]");
            // WITH INIT overwrites any backup sets already in the target file instead of appending
            // to them. The file path goes in as a parameter, not into the text.
            string sql = string.Format("USE [tempdb] BACKUP DATABASE [{0}] TO DISK = @FILE_NAME WITH INIT", database);
            using (var conn = new SqlConnection(bl.ConnectionString))
            {
                // With this false, SQL errors raise exceptions from ExecuteNonQuery rather than
                // arriving as info messages.
                conn.FireInfoMessageEventOnUserErrors = false;
                conn.InfoMessage += new SqlInfoMessageEventHandler(OnInfoMessage);
                var cmd = new SqlCommandEx(sql, conn);
                cmd.Parameters.Add(new SqlParameter("@FILE_NAME", SqlDbType.NVarChar, 4000)).Value = (object)fileName ?? DBNull.Value;
                conn.Open();
                cmd.ExecuteNonQuery();
                // True is reached only after the backup command returns, so a failed backup
                // surfaces as an exception rather than false.
                return true;
            }
        }

        /// <summary>
        /// Логирование сообщений
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private static void OnInfoMessage(object sender, SqlInfoMessageEventArgs e)
        {
            Logger.Info(e.ToString());
        }
    }
}

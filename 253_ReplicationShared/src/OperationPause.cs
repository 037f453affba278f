/*
 * Measures how long an operation took between StartOperation and Pause, sleeps for a configured
 * pause when that time exceeds a configured threshold, and writes a log row to the database. Both
 * settings are read lazily from system options and cached once a read succeeds; a failed read
 * leaves the value unchanged and is retried on the next access. All state is static and shared, so
 * StartOperation must come before Pause, and concurrent callers share one start time and one set
 * of log fields. SaveLog reads the fields that Pause stores rather than taking them as arguments.
 */
namespace ReplicationShared
{
    using System;
    using System.Data;
    using System.Threading;
    using System.Windows.Forms;
    using System.Xml;

    using ralraRex.CommonEx;
    using ralraRex.MetaData.Core;
    using ralraRex.MetaData.Core.Interfaces;
    using ralraRex.MetaData.Server;

    public static class OperationPause
    {
        // Пауза между операциями
        private static int replPauseBetweenOperation;
        // Признак того, что пауза между операциями загружена
        private static bool replPauseBetweenOperationLoaded;
        // Продолжительность выполнения операции (начиная с которой будет выжидаться пауза)
        private static int replOperationDurationThreshold;
        // Признак того, что продолжительность выполнения операции загружена
        private static bool replOperationDurationThresholdLoaded;
        // Старт операции
        private static DateTime startOperation;
        // Сессия
        private static Guid id_session;
        // Продолжительность выполнения операции
        private static int duration;
        /// <summary>
        /// Null until the first SaveOperationLog call, then "SAVE" or "NONE" for the rest of the
        /// process.
        /// </summary>
        private static string saveLogOption;
        /// <summary>
        /// Set by Pause and read by SaveLog, as are the session and table fields.
        /// </summary>
        private static int idOperation;
        // if table - save this table name
        private static string tableName;

        /// <summary>
        /// Пауза между операциями
        /// </summary>
        public static int ReplPauseBetweenOperation
        {
            get
            {
                // If SysOption.GetValue or the conversion throws, the flag stays false, so the
                // next access queries the option again.
                if (!replPauseBetweenOperationLoaded)
                {
                    try
                    {
                        object val = SysOption.GetValue("REPL_PAUSE_BETWEEN_OPERATION");
                        replPauseBetweenOperation = Utils.GetInt(val);
                        replPauseBetweenOperationLoaded = true;
                    }
                    catch
                    {
                    }
                }

                return replPauseBetweenOperation;
            }
        }

        /// <summary>
        /// Продолжительность выполнения операции (начиная с которой будет выжидаться пауза)
        /// </summary>
        public static int ReplOperationDurationThreshold
        {
            get
            {
                // Same lazy load as the pause: the option is queried on each access until one read
                // succeeds.
                if (!replOperationDurationThresholdLoaded)
                {
                    try
                    {
                        object val = SysOption.GetValue("REPL_OPERATION_DURATION_THRESHOLD");
                        replOperationDurationThreshold = Utils.GetInt(val);
                        replOperationDurationThresholdLoaded = true;
                    }
                    catch
                    {
                    }
                }

                return replOperationDurationThreshold;
            }
        }


        /// <summary>
        /// Должна быть вызвана перед началом операции.
        /// </summary>
        public static void StartOperation()
        {
            // Pause measures from this moment; since the field is shared, only the latest call
            // counts.
            startOperation = DateTime.Now;
        }

        /// <summary>
        /// Должна быть вызвана после окончания операции.
        /// </summary>
        /// <param name="_idOperation">Идентификатор операции</param>
        /// <param name="_id_session">Сессия</param>
        /// <param name="_tableName">Имя таблицы, которая была отреплицирована</param>
        public static void Pause(int _idOperation, Guid _id_session)
        {
            // Passing a null table name makes SaveLog leave out the TABLE_NAME node.
            Pause(_idOperation, _id_session, null);
        }

        public static void Pause(int _idOperation, Guid _id_session, string _tableName)
        {
            idOperation = _idOperation;
            id_session = _id_session;
            tableName = _tableName;

            TimeSpan ts = DateTime.Now - startOperation;
            // TotalMilliseconds is the whole elapsed time: a 2.5 s operation gives 2500.
            duration = (int)ts.TotalMilliseconds;

            // Stays zero when no pause is taken, so the log row records PAUSE 0.
            int pause = 0;

            // The comparison is strict and both values are in milliseconds: with a threshold of
            // 1000 and a pause of 500, a 1000 ms operation logs pause 0, while a 1001 ms one
            // sleeps 500 ms and logs 500.
            if (duration > ReplOperationDurationThreshold)
            {
                pause = ReplPauseBetweenOperation;
                Thread.Sleep(pause);
                // Lets queued Windows Forms messages on this thread run after the blocking sleep.
                Application.DoEvents();
            }

            // The log is written whether or not a pause was taken.
            SaveLog(pause);
        }

        /// <summary>
        /// Сохранить лог операции
        /// </summary>
        private static void SaveLog(int _pause)
        {
            // Any failure while checking the option, building the XML or executing the procedure
            // is swallowed, so logging never interrupts the operation.
            try
            {
                // Checked first so that no data service is created when logging is off.
                if (!SaveOperationLog())
                {
                    return;
                }

                IDataService ds = new DataService_BL();

                XmlDocument doc = new XmlDocument();
                // Builds XML/ROW with one child per field; ID_REPLICATION_SESSION is left out for
                // Guid.Empty.
                XmlNode root = Utils.AddNode(doc, "XML");
                XmlNode xmlRow = Utils.AddNode(root, "ROW");
                if (id_session != Guid.Empty)
                {
                    Utils.AddNode(xmlRow, "ID_REPLICATION_SESSION", id_session);
                }
                Utils.AddNode(xmlRow, "ID_OPERATION", idOperation);

                if (tableName != null)
                {
                    Utils.AddNode(xmlRow, "TABLE_NAME", tableName);
                }

                Utils.AddNode(xmlRow, "START_OPERATION", startOperation);
                Utils.AddNode(xmlRow, "DURATION", duration);
                Utils.AddNode(xmlRow, "PAUSE", _pause);
                // Single quotes are doubled so the XML stays inside the T-SQL string literal; a
                // table name such as O'X is sent as O''X.
                string sql = string.Format("EXEC REPL_OPERATION_LOG_SAVE '{0}'", doc.InnerXml.Replace("'", "''"));
                ds.Execute(sql);
            }
            catch
            {
            }
        }

        private static bool SaveOperationLog()
        {
            // Read only once; any non-null option value turns logging on, and an exception here is
            // caught by SaveLog.
            if (saveLogOption == null)
            {
                object val = SysOption.GetValue("REPL_OPERATION_PAUSE_SAVE_LOG");
                if (val != null)
                {
                    saveLogOption = "SAVE";
                }
                else
                {
                    saveLogOption = "NONE";
                }
            }
            return saveLogOption == "SAVE";
        }
    }
}

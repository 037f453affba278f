/*
 * Record of one run or action on a query: ids of the entry, its query and its contractor, a MODE,
 * start and end times for the pre-SQL, main SQL and post-SQL stages, an ERROR flag set, and
 * compressed result bytes with their signature. Read-only derived properties turn ERROR into a
 * status text per stage when MODE is "EXEC", and turn each pair of times into a duration string
 * through QueryExecutorUtils.GetDuration. ToXml writes only ids, mode, times and error.
 * QUERY_LOG_BL.Save sends RESULT and SIGNED_HASH separately, and the name and description fields
 * are for display only.
 */
using System;
using ralraRex.MetaData.Core;
using System.Xml;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Server;
using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.QueryExecutor.BusinessObject
{
    /// <summary>
    /// Запись лога
    /// </summary>
    [Serializable]
    // ReSharper disable InconsistentNaming
    public class QUERY_LOG : ITableEditorItem
    // ReSharper restore InconsistentNaming
    {
        /// <summary>
        /// Идентификатор локальный
        /// </summary>
        private Int64 id_query_log = 0;

        /// <summary>
        /// Идентификатор глобальный
        /// </summary>
        private Guid id_query_log_global = Guid.NewGuid();

        /// <summary>
        /// Идентификатор глобальный запроса
        /// </summary>
        private Guid id_query_global;

        /// <summary>
        /// Идентификатор глобальный контрагента
        /// </summary>
        private Guid id_contractor_global;

        /// <summary>
        /// Only the value "EXEC" makes the three stage result texts report anything. Every other
        /// mode makes them return an empty string.
        /// </summary>
        private string mode;

        /// <summary>
        /// Not a TableField and not written by ToXml, so it holds only what code assigns.
        /// </summary>
        private string mode_description;

        /// <summary>
        /// Each stage has a from/to pair. A to value left at DateTime.MinValue means the stage has
        /// no end time, and the duration properties handle that case.
        /// </summary>
        private DateTime date_from_pre;

        private DateTime date_to_pre;

        private DateTime date_from;

        private DateTime date_to;

        private DateTime date_from_post;

        private DateTime date_to_post;

        /// <summary>
        /// Starts at 255, so all eight low bits are set until a run assigns ERROR. Any
        /// QueryExecuteResultMode flag within those bits therefore tests as set on a fresh record.
        /// </summary>
        private int error = 255;

        /// <summary>
        /// Zip bytes of a DataSet's XML, written by QueryLogWrapper. SIGNED_HASH must cover exactly
        /// these bytes, or the wrapper treats the result as incorrect and does not load it.
        /// </summary>
        private byte[] result;

        private byte[] signed_hash;

        private Guid id_modifier;

        private DateTime date_created;

        /// <summary>
        /// ERROR_TYPE is mapped as a table field but is not part of ToXml, so Save does not send
        /// it.
        /// </summary>
        private string error_type;

        /// <summary>
        /// Contractor and modifier names are display values. They are neither TableField nor
        /// written by ToXml.
        /// </summary>
        private string contractor_name;

        private string modifier_name;

        public void ToXml(System.Xml.XmlNode root)
        {
            // ID_CONTRACTOR_GLOBAL, ID_MODIFIER, DATE_CREATED and ERROR_TYPE are not written here.
            // The save passes the modifier as its own parameter.
            Utils.AddNode(root, "ID_QUERY_LOG", ID_QUERY_LOG);
            Utils.AddNode(root, "ID_QUERY_LOG_GLOBAL", ID_QUERY_LOG_GLOBAL);
            Utils.AddNode(root, "ID_QUERY_GLOBAL", ID_QUERY_GLOBAL);
            Utils.AddNode(root, "MODE", MODE);
            Utils.AddNode(root, "DATE_FROM_PRE", DATE_FROM_PRE);
            Utils.AddNode(root, "DATE_TO_PRE", DATE_TO_PRE);
            Utils.AddNode(root, "DATE_FROM", DATE_FROM);
            Utils.AddNode(root, "DATE_TO", DATE_TO);
            Utils.AddNode(root, "DATE_FROM_POST", DATE_FROM_POST);
            Utils.AddNode(root, "DATE_TO_POST", DATE_TO_POST);
            // ERROR is widened to long, the same type used for the numeric id.
            Utils.AddNode(root, "ERROR", (long)ERROR);
        }

        // ReSharper disable InconsistentNaming
        [TableField]
        public Int64 ID_QUERY_LOG
        // ReSharper restore InconsistentNaming
        {
            get
            {
                return id_query_log;
            }
            set
            {
                id_query_log = value;
            }
        }

        /// <summary>
        /// Идентификатор глобальный
        /// </summary>
        // ReSharper disable InconsistentNaming
        [TableField]
        public Guid ID_QUERY_LOG_GLOBAL
        // ReSharper restore InconsistentNaming
        {
            get
            {
                return id_query_log_global;
            }
            set
            {
                id_query_log_global = value;
            }
        }


        /// <summary>
        /// Идентификатор глобальный запроса
        /// </summary>
        // ReSharper disable InconsistentNaming
        [TableField]
        public Guid ID_QUERY_GLOBAL
        // ReSharper restore InconsistentNaming
        {
            get
            {
                return id_query_global;
            }
            set
            {
                id_query_global = value;
            }
        }

        /// <summary>
        /// Идентификатор глобальный контрагента
        /// </summary>
        // ReSharper disable InconsistentNaming
        [TableField]
        public Guid ID_CONTRACTOR_GLOBAL
        // ReSharper restore InconsistentNaming
        {
            get
            {
                return id_contractor_global;
            }
            set
            {
                id_contractor_global = value;
            }
        }

        // ReSharper disable InconsistentNaming
        [TableField]
        public string MODE
        // ReSharper restore InconsistentNaming
        {
            get
            {
                return mode;
            }
            set
            {
                mode = value;
            }
        }

        // ReSharper disable InconsistentNaming
        public string MODE_DESCRIPTION
        // ReSharper restore InconsistentNaming
        {
            get
            {
                return mode_description;
            }
            set
            {
                mode_description = value;
            }
        }

        // ReSharper disable InconsistentNaming
        [TableField]
        public DateTime DATE_FROM_PRE
        // ReSharper restore InconsistentNaming
        {
            get
            {
                return date_from_pre;
            }
            set
            {
                date_from_pre = value;
            }
        }

        // ReSharper disable InconsistentNaming
        [TableField]
        public DateTime DATE_TO_PRE
        // ReSharper restore InconsistentNaming
        {
            get
            {
                return date_to_pre;
            }
            set
            {
                date_to_pre = value;
            }
        }

        // ReSharper disable InconsistentNaming
        [TableField]
        public DateTime DATE_FROM
        // ReSharper restore InconsistentNaming
        {
            get
            {
                return date_from;
            }
            set
            {
                date_from = value;
            }
        }

        // ReSharper disable InconsistentNaming
        [TableField]
        public DateTime DATE_TO
        // ReSharper restore InconsistentNaming
        {
            get
            {
                return date_to;
            }
            set
            {
                date_to = value;
            }
        }

        // ReSharper disable InconsistentNaming
        [TableField]
        public DateTime DATE_FROM_POST
        // ReSharper restore InconsistentNaming
        {
            get
            {
                return date_from_post;
            }
            set
            {
                date_from_post = value;
            }
        }

        // ReSharper disable InconsistentNaming
        [TableField]
        public DateTime DATE_TO_POST
        // ReSharper restore InconsistentNaming
        {
            get
            {
                return date_to_post;
            }
            set
            {
                date_to_post = value;
            }
        }

        // ReSharper disable InconsistentNaming
        [TableField]
        public int ERROR
        // ReSharper restore InconsistentNaming
        {
            get
            {
                return error;
            }
            set
            {
                error = value;
            }
        }

        // ReSharper disable InconsistentNaming
        [TableField]
        public string ERROR_TYPE
        // ReSharper restore InconsistentNaming
        {
            get
            {
                return error_type;
            }
            set
            {
                error_type = value;
            }
        }

        // ReSharper disable InconsistentNaming
        public string RESULT_PRE
        // ReSharper restore InconsistentNaming
        {
            get
            {
                // Entries in any mode other than EXEC have no stage outcome, so the text is empty
                // rather than "no errors".
                if (MODE != "EXEC")
                {
                    return "";
                }
                // ERROR is read as a QueryExecuteResultMode flags value. Abort is tested before
                // error, so when both PreAbort and PreError bits are set, the user-abort text is
                // returned.
                var err = (QueryExecuteResultMode)ERROR;
                if ((err & QueryExecuteResultMode.PreAbort) == QueryExecuteResultMode.PreAbort)
                {
                    return "Запрос прерван пользователем";
                }
                if ((err & QueryExecuteResultMode.PreError) == QueryExecuteResultMode.PreError)
                {
                    return "Ошибка при выполнении PRE-SQL";
                }
                return "Нет ошибок";
            }
        }

        // ReSharper disable InconsistentNaming
        public string RESULT_SQL
        // ReSharper restore InconsistentNaming
        {
            get
            {
                if (MODE != "EXEC")
                {
                    return "";
                }
                // Same order as the pre stage: when both SqlAbort and SqlError are set, the
                // user-abort text wins over the SQL error text.
                var err = (QueryExecuteResultMode)ERROR;
                if ((err & QueryExecuteResultMode.SqlAbort) == QueryExecuteResultMode.SqlAbort)
                {
                    return "Запрос прерван пользователем";
                }
                if ((err & QueryExecuteResultMode.SqlError) == QueryExecuteResultMode.SqlError)
                {
                    return "Ошибка при выполнении SQL";
                }
                return "Нет ошибок";
            }
        }

        // ReSharper disable InconsistentNaming
        public string RESULT_POST
        // ReSharper restore InconsistentNaming
        {
            get
            {
                if (MODE != "EXEC")
                {
                    return "";
                }
                // Same order again for the post stage: PostAbort is checked before PostError.
                var err = (QueryExecuteResultMode)ERROR;
                if ((err & QueryExecuteResultMode.PostAbort) == QueryExecuteResultMode.PostAbort)
                {
                    return "Запрос прерван пользователем";
                }
                if ((err & QueryExecuteResultMode.PostError) == QueryExecuteResultMode.PostError)
                {
                    return "Ошибка при выполнении POST-SQL";
                }
                return "Нет ошибок";
            }
        }

        // ReSharper disable InconsistentNaming
        [TableField]
        public byte[] RESULT
        // ReSharper restore InconsistentNaming
        {
            get
            {
                return result;
            }
            set
            {
                result = value;
            }
        }

        // ReSharper disable InconsistentNaming
        [TableField]
        public byte[] SIGNED_HASH
        // ReSharper restore InconsistentNaming
        {
            get
            {
                return signed_hash;
            }
            set
            {
                signed_hash = value;
            }
        }

        // ReSharper disable InconsistentNaming
        [TableField]
        public Guid ID_MODIFIER
        // ReSharper restore InconsistentNaming
        {
            get
            {
                return id_modifier;
            }
            set
            {
                id_modifier = value;
            }
        }

        // ReSharper disable InconsistentNaming
        [TableField]
        public DateTime DATE_CREATED
        // ReSharper restore InconsistentNaming
        {
            get
            {
                return date_created;
            }
            set
            {
                date_created = value;
            }
        }

        // ReSharper disable InconsistentNaming
        public string CONTRACTOR_NAME
        // ReSharper restore InconsistentNaming
        {
            get
            {
                return contractor_name;
            }
            set
            {
                contractor_name = value;
            }
        }

        // ReSharper disable InconsistentNaming
        public string MODIFIER_NAME
        // ReSharper restore InconsistentNaming
        {
            get
            {
                return modifier_name;
            }
            set
            {
                modifier_name = value;
            }
        }

        // ReSharper disable InconsistentNaming
        public string DURATION_MAIN
        // ReSharper restore InconsistentNaming
        {
            get
            {
                var dt2 = DATE_TO;
                // A main stage with no end time falls back to its start, so GetDuration receives
                // the same instant twice rather than a span back to year 1. For example, DATE_FROM
                // 10:00 with DATE_TO unset calls GetDuration(10:00, 10:00).
                if (dt2 == DateTime.MinValue)
                {
                    dt2 = DATE_FROM;
                }
                return QueryExecutorUtils.GetDuration(DATE_FROM, dt2);
            }
        }

        // ReSharper disable InconsistentNaming
        public string DURATION_PRE
        // ReSharper restore InconsistentNaming
        {
            get
            {
                var dt2 = DATE_TO_PRE;
                // Same fallback for the pre stage: an unset DATE_TO_PRE is replaced by
                // DATE_FROM_PRE.
                if (dt2 == DateTime.MinValue)
                {
                    dt2 = DATE_FROM_PRE;
                }
                return QueryExecutorUtils.GetDuration(DATE_FROM_PRE, dt2);
            }
        }

        // ReSharper disable InconsistentNaming
        public string DURATION_POST
        // ReSharper restore InconsistentNaming
        {
            get
            {
                var dt2 = DATE_TO_POST;
                // Same fallback for the post stage: an unset DATE_TO_POST is replaced by
                // DATE_FROM_POST.
                if (dt2 == DateTime.MinValue)
                {
                    dt2 = DATE_FROM_POST;
                }
                return QueryExecutorUtils.GetDuration(DATE_FROM_POST, dt2);
            }
        }
    }
}

/*
 * Loads and saves collapse-settings records through DataService_BL, and runs a chain of
 * maintenance scripts over one dedicated connection. BeginUpdate opens that connection and hooks
 * the caller's InfoMessage handler; Execute and every method that calls it (backup, Proc,
 * replication cleanup, reindex, shrink, SaveTableInfo) need it open; EndUpdate closes it. Messages
 * raised by the scripts, such as the backup's progress markers, reach the handler while a command
 * is still running. Save turns a record and its document-type list into one XML document for a
 * stored procedure.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using System.IO;

using ralraRex.MetaData.Server;
using ralraRex.MetaData.Core;
using ralraRex.CommonEx.Base.BlUtils;
using ralraRex.MetaData.Client;
using ralraRex.CollapseDb.BusinessObjects;


namespace ralraRex.CollapseDb.Server
{
    /// <summary>
    /// Бизнес объект выполняющий операции со свертываемой инормацией
    /// </summary>
    public class CollapseDb_BL
    {
        #region Поля

        /// <summary>
        /// Runs one-off queries for loading and deleting, and supplies the connection string for
        /// Save and BeginUpdate.
        /// </summary>
        DataService_BL bl;
        
        #endregion

        #region Конструкторы

        /// <summary>
        /// Конструктор класса
        /// </summary>
        public CollapseDb_BL()
        {
            bl = new DataService_BL();
        }

        #endregion

        #region Свертка информации

        /// <summary>
        /// Non-null only between BeginUpdate and EndUpdate; outside that window Execute has no open
        /// connection to run on.
        /// </summary>
        private SqlConnection m_SclConnection;
        /// <summary>
        /// Zero means not yet fetched; see ContractorSelf.
        /// </summary>
        private long _contractorSelf;

        public List<COLLAPSE_DB_DOC_TYPE> LoadDocTypes()
        {
            SqlLoader<COLLAPSE_DB_DOC_TYPE> ldr = new SqlLoader<COLLAPSE_DB_DOC_TYPE>();

            List<COLLAPSE_DB_DOC_TYPE> list = null;

            // Returns null, not an empty list, when the query yields no result table.
            DataSet data = bl.Execute(string.Format(
                @"SELECT ID_TABLE, NAME, DESCRIPTION 
                    FROM MV_COLLAPSE_DB_OBJECT_TYPE_ACTIVE 
                    ORDER BY DESCRIPTION"));
            if (data.Tables.Count>0)
            {
                list = ldr.GetList(data.Tables[0]);
            }
            return list;
        }

        public COLLAPSE_DB Load(Guid itemId)
        {
            SqlLoader<COLLAPSE_DB> ldr = new SqlLoader<COLLAPSE_DB>();

            COLLAPSE_DB item = null;

            // The procedure's first result set holds the header row and the second its document
            // types; only the first header row is used.
            DataSet data = bl.Execute(string.Format(
                @"EXEC USP_COLLAPSE_DB_LOAD {0}", BlUtils.GuidToString(itemId)));
            if (data.Tables.Count > 0)
            {
                List<COLLAPSE_DB> list = ldr.GetList(data.Tables[0]);
                if (list.Count > 0)
                {
                    item = list[0];
                    if (data.Tables.Count > 1)
                    {
                        SqlLoader<COLLAPSE_DB_ITEM_DOC_TYPE> ldrDoc
                            = new SqlLoader<COLLAPSE_DB_ITEM_DOC_TYPE>();
                        List<COLLAPSE_DB_ITEM_DOC_TYPE> listDoc
                            = ldrDoc.GetList(data.Tables[1]);
                        // Appends to the collection the loaded object already holds.
                        item.ItemsDocType.AddRange(listDoc.ToArray());
                    }
                }
            }
            return item;
        }

        public void Save(COLLAPSE_DB item)
        {
            // Produces XML/COLLAPSE_DB holding the record's own fields plus an ITEMS node with one
            // ITEM per document type.
            XmlDocument xmlDoc = this.GetXMLDocument(item);

            using (SqlConnection cn = new SqlConnection(bl.ConnectionString))
            {
                SqlCommandEx cm = new SqlCommandEx(@"USP_COLLAPSE_DB_SAVE", cn);
                cm.CommandType = CommandType.StoredProcedure;
                // The whole XML document travels as a single NText parameter.
                cm.Parameters.Add(new SqlParameter("@XML_DATA", SqlDbType.NText)).Value = xmlDoc.InnerXml;

                cn.Open();
                cm.ExecuteNonQuery();
            }
        }

        private XmlDocument GetXMLDocument(COLLAPSE_DB obj)
        {
            XmlDocument retXmlDocument = new XmlDocument();
            XmlNode xmlData = Utils.AddNode(retXmlDocument, "XML");
            XmlNode xmlItem = Utils.AddNode(xmlData, "COLLAPSE_DB");

            obj.ToXml(xmlItem);

            // список результатов
            XmlNode xmlResults = Utils.AddNode(xmlItem, "ITEMS");
            // ITEMS is added even when the list is null, so the procedure always receives that
            // node, possibly empty.
            if (obj.ItemsDocType != null)
            {
                foreach (COLLAPSE_DB_ITEM_DOC_TYPE item in obj.ItemsDocType)
                {
                    XmlNode xmlResult = Utils.AddNode(xmlResults, "ITEM");
                    item.ToXml(xmlResult);
                }
            }

            return retXmlDocument;
        }

        public void Del(Guid idCollapseDbGlobal)
        {
            // The current user's GUID is passed along with the record id.
            bl.Execute(string.Format("EXEC USP_COLLAPSE_DB_DELETE {0}, {1}", 
                BlUtils.GuidToString(idCollapseDbGlobal), BlUtils.GuidToString(SecurityContextEx.USER_GUID)));
        }

        #endregion

        #region Свертка информации

        /// <summary>
        /// Код организации текущей точки
        /// </summary>
        public long ContractorSelf
        {
            get 
            {
                // A stored zero counts as not loaded, so if the function returns 0 it is queried
                // again on every read.
                if (_contractorSelf == 0)
                {
                    _contractorSelf = Utils.GetLong(
                        CustomDataService.ExecText("select dbo.fn_const_contractor_self()").AsScalar());
                }
                return _contractorSelf; 
            }
        }

        public void BeginUpdate(SqlInfoMessageEventHandler aInfoMessage)
        {
            m_SclConnection = new SqlConnection(bl.ConnectionString);
            // With this flag set, SQL errors of low severity arrive as InfoMessage events instead
            // of exceptions, so a script keeps going and the handler sees the text.
            m_SclConnection.FireInfoMessageEventOnUserErrors = true;
            m_SclConnection.InfoMessage += aInfoMessage;
            m_SclConnection.Open();
        }

        public void EndUpdate()
        {
            if (m_SclConnection != null)
            {
                // Nulling the field lets a later BeginUpdate open a fresh connection.
                m_SclConnection.Close();
                m_SclConnection = null;
            }
        }

        public void Execute(string aSqlScript)
        {
            using (SqlCommand clCommand = new SqlCommand(aSqlScript, m_SclConnection))
            {
                // Zero removes the timeout, since backups, reindexing and shrinking can run for a
                // long time.
                clCommand.CommandTimeout = 0;
                clCommand.CommandType = System.Data.CommandType.Text;
                clCommand.ExecuteNonQuery();
            }
        }

        public void Cancel()
        {
        }

        public void DB_Backup(string aBackupPath)
        {
            #region Проверяем каталог резервных копий

            if (!Directory.Exists(aBackupPath))
            {
                Directory.CreateDirectory(aBackupPath);
                // Checked again because creation may not leave a usable folder.
                if (!Directory.Exists(aBackupPath))
                {
                    throw new Exception(string.Format("Нет доступа к папке: {0}", aBackupPath));
                }
            }

            #endregion

            #region Создаем резервную копию БД

            // The name has one-second precision, so two backups started in the same second target
            // the same file.
            string filename = Path.Combine(aBackupPath,
                string.Format("{0}.bak", DateTime.Now.ToString("yyyyMMddHHmmss")));

            // Severity-0 RAISERROR WITH NOWAIT sends progress text immediately to the InfoMessage
            // handler (maximum 2, step 1 before and step 2 after); quotes in the path are doubled
            // to keep the T-SQL literal valid.
            string script =
                String.Format(@"RAISERROR('@Init:Создание резервной копии БД;@ProgressMax:2;@Progress:1',0,1) WITH NOWAIT " +
                               "declare @DB nvarchar(100) " +
                               "set @DB = DB_NAME() " +
                               "BACKUP DATABASE @DB TO DISK = '{0}' WITH STATS "+
                               "RAISERROR('@Finaly:Создание резервной копии БД выполнено;@Progress:2',0,1) WITH NOWAIT ", filename.Replace("'", "''"));

            Execute(script);

            // BACKUP writes on the database server, while this check runs locally, so it passes
            // only when the path is visible from both.
            if (!File.Exists(filename))
            {
                throw new Exception("Файл резервной копии БД не создан.");
            }

            #endregion
        }

        #endregion

        #region Work with collapse database

        public void Proc(Guid idCollapseDbGlobal)
        {
            string script = String.Format("EXEC USP_COLLAPSE_DB_PROC {0}, {1}", 
                BlUtils.GuidToString(idCollapseDbGlobal), BlUtils.GuidToString(SecurityContextEx.USER_GUID));
            // Runs on the update connection so the procedure's messages reach the caller's
            // handler.
            Execute(script);
        }

        public void DB_CollapseReplication(COLLAPSE_DB aCollapseDb)
        {
            DateTime now = DateTime.Now;
            DateTime dt = aCollapseDb.COLLAPSE_DATE;

            // Whole calendar months, days ignored: collapse date in March of the previous year and
            // now in January gives 1*12 + 1 - 3 = 10.
            int monthDiff = (now.Year - dt.Year) * 12 + now.Month - dt.Month;

            Execute(string.Format("EXEC dbo.USP_REPL_SESSION_DELETE_TASK {0}, {1}, {2}", monthDiff, 0, 180));
        }

        public void DB_Reindex()
        {
            Execute(string.Format("EXEC dbo.USP_UTILS_CareDB_Reindex "));
        }

        public void DB_Shrink()
        {
            Execute(string.Format("EXEC dbo.USP_UTILS_CareDB_ShrinkDatabase "));
        }

        /// <summary>
        /// Сохранение схемы описания для визуального просмотра
        /// </summary>
        /// <param name="aTableName"></param>
        public void SaveTableInfo(string aTableName)
        {
            // A null table name becomes an empty string, and embedded quotes are doubled before
            // being placed in the literal.
            Execute(string.Format("EXEC dbo.USP_COLLAPSE_DB_CREATE_INFO_TABLES '{0}' ", (aTableName ?? string.Empty).Replace("'", "''")));
        }

        #endregion
    }
}

/*
 * Loads, counts, saves and soft-deletes import error notifications and their messages in SQL
 * Server. Load runs one stored procedure whose result sets come in a fixed order (notifications,
 * roles, document links, messages) and attaches the child rows to each notification by matching
 * ID_KIZ_ERR_NOTIFY_GLOBAL. LoadSingle builds on Load. The count and flag methods send text
 * through DataService_BL.Execute and read a scalar back through GetFirstValue. Save turns the
 * object into an XML document and passes it to a stored procedure as a single parameter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using ralraRex.Kiz.ErrorNotify.BusinessObject;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;


namespace ralraRex.Kiz.ErrorNotify.Server
{
    public class KIZ_ERR_NOTIFY_BL
    {
        /// <summary>
        /// Created in the constructor and shared by every method: it supplies the connection string
        /// for adapter calls and runs ad hoc command text through Execute.
        /// </summary>
        private DataService_BL dataService;
        /// <summary>
        /// Each loader maps the rows of one DataTable to a typed list, one loader per result-set
        /// type.
        /// </summary>
        private SqlLoaderEx<KIZ_ERR_NOTIFY> kizErrNotifyLoader = new SqlLoaderEx<KIZ_ERR_NOTIFY>();
        private SqlLoaderEx<KIZ_ERR_NOTIFY_2_USER_ROLE> roleLoader = new SqlLoaderEx<KIZ_ERR_NOTIFY_2_USER_ROLE>();
        private SqlLoaderEx<KIZ_ERR_MESSAGE> messageLoader = new SqlLoaderEx<KIZ_ERR_MESSAGE>();
        private SqlLoaderEx<KIZ_ERR_NOTIFY_2_KIZ_DOC> docTypeLoader = new SqlLoaderEx<KIZ_ERR_NOTIFY_2_KIZ_DOC>();

        public KIZ_ERR_NOTIFY_BL()
        {
            this.dataService = new DataService_BL();
        }

        /// <summary>
        /// Возвращает список уведомлений об ошибках импорта, по указанному идентификатору или все
        /// </summary>
        /// <param name="idUser">Возвращает только задачи данного пользователя</param>
        public List<KIZ_ERR_NOTIFY> Load(Guid? idKizErrNotifyGlobal = null, bool loadDeleted = true, bool loadMessages = false, Guid? idUser = null)
        {
            DataSet data = new DataSet();
            using (SqlConnection connection = new SqlConnection(this.dataService.ConnectionString))
            {
                connection.Open();
                using (SqlDataAdapter adapter = new SqlDataAdapter("USP_KIZ_ERR_NOTIFY_LOAD", connection))
                {
                    adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                    // The identifier and user filters are added only when a value is given, so the
                    // procedure receives no parameter at all rather than a null.
                    if (idKizErrNotifyGlobal.HasValue)
                    {
                        adapter.SelectCommand.Parameters.Add(new SqlParameter("@ID_KIZ_ERR_NOTIFY_GLOBAL", SqlDbType.UniqueIdentifier)).Value = idKizErrNotifyGlobal;
                    }
                    // The flags are sent as bits, with true as 1 and false as 0.
                    adapter.SelectCommand.Parameters.Add(new SqlParameter("@LOAD_DELETED", SqlDbType.Bit)).Value = loadDeleted ? 1 : 0;
                    adapter.SelectCommand.Parameters.Add(new SqlParameter("@LOAD_MESSAGES", SqlDbType.Bit)).Value = loadMessages ? 1 : 0;
                    if (idUser.HasValue)
                    {
                        adapter.SelectCommand.Parameters.Add(new SqlParameter("@ID_USER", SqlDbType.UniqueIdentifier)).Value = idUser;
                    }
                    
                    adapter.Fill(data);
                }
            }
            // Returns null when the procedure yields no tables or no notification rows. Once
            // notifications exist, tables 1 and 2 are read without a count check, and table 3 as
            // well when loadMessages is set, so the procedure must return them in that order.
            if (data.Tables.Count > 0)
            {
                var kizErrNotifyList = this.kizErrNotifyLoader.GetList(data.Tables[0]);
                if(kizErrNotifyList != null && kizErrNotifyList.Any())
                {
                    // Each notification gets its own filtered list, so one with no matching roles
                    // receives an empty list.
                    var rolesList = this.roleLoader.GetList(data.Tables[1]);
                    if (rolesList != null)
                    {
                        foreach (var kizErrNotify in kizErrNotifyList)
                        {
                            kizErrNotify.ROLES = rolesList.Where(r => r.ID_KIZ_ERR_NOTIFY_GLOBAL == kizErrNotify.ID_KIZ_ERR_NOTIFY_GLOBAL).ToList();
                        }
                    }

                    // KIZ_DOCS is assigned only when the document-link table has rows; otherwise
                    // each notification keeps whatever value it already had.
                    if (data.Tables[2].Rows.Count > 0)
                    {
                        var docTypeList = this.docTypeLoader.GetList(data.Tables[2]);
                        if (docTypeList != null)
                        {
                            foreach (var kizErrNotify in kizErrNotifyList)
                            {
                                kizErrNotify.KIZ_DOCS = docTypeList.Where(t => t.ID_KIZ_ERR_NOTIFY_GLOBAL == kizErrNotify.ID_KIZ_ERR_NOTIFY_GLOBAL).ToList();
                            }
                        } 
                    }



                    // Messages are attached only when requested. Each message also gets a
                    // back-reference to its owning notification, and a notification with no
                    // matching messages keeps its current MESSAGES value.
                    if (loadMessages)
                    {
                        var messages = this.messageLoader.GetList(data.Tables[3]);
                        if (messages != null && messages.Any())
                        {
                            foreach (var kizErrNotify in kizErrNotifyList)
                            {
                                var msgCollection = messages.Where(m => m.ID_KIZ_ERR_NOTIFY_GLOBAL == kizErrNotify.ID_KIZ_ERR_NOTIFY_GLOBAL);
                                if (msgCollection.Any())
                                {
                                    var msgList = msgCollection.ToList();
                                    msgList.ForEach(m => m.KizErrNotify = kizErrNotify);
                                    kizErrNotify.MESSAGES = msgList;
                                }
                            }
                        }
                    }                    
                    return kizErrNotifyList;
                }

            }
            return null;
        }

        /// <summary>
        /// Passes the identifier into Load, so the result holds only that notification; returns the
        /// first element, or null when nothing comes back. No user filter is applied.
        /// </summary>
        public KIZ_ERR_NOTIFY LoadSingle(Guid idKizErrNotifyGlobal, bool loadDeleted = true, bool loadMessages = false)
        {
            var list = this.Load(idKizErrNotifyGlobal, loadDeleted, loadMessages);
            if(list != null && list.Any())
            {
                return list.First();
            }
            return null;
        }

        /// <summary>
        /// Follows the same optional-parameter pattern as Load, but maps only the first result set;
        /// returns null when the procedure yields no tables.
        /// </summary>
        public List<KIZ_ERR_MESSAGE> LoadMessages(Guid? idKizErrNotifyGlobal = null, bool loadDeleted = true, Guid? idUser = null)
        {
            DataSet data = new DataSet();
            using (SqlConnection connection = new SqlConnection(this.dataService.ConnectionString))
            {
                connection.Open();
                using (SqlDataAdapter adapter = new SqlDataAdapter("USP_KIZ_ERR_MESSAGES_LOAD", connection))
                {
                    adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                    if (idKizErrNotifyGlobal.HasValue)
                    {
                        adapter.SelectCommand.Parameters.Add(new SqlParameter("@ID_KIZ_ERR_NOTIFY_GLOBAL", SqlDbType.UniqueIdentifier)).Value = idKizErrNotifyGlobal;
                    }
                    adapter.SelectCommand.Parameters.Add(new SqlParameter("@LOAD_DELETED", SqlDbType.Bit)).Value = loadDeleted ? 1 : 0;
                    if (idUser.HasValue)
                    {
                        adapter.SelectCommand.Parameters.Add(new SqlParameter("@ID_USER", SqlDbType.UniqueIdentifier)).Value = idUser;
                    }

                    adapter.Fill(data);
                }
            }
            if (data.Tables.Count > 0)
            {
                var messages = this.messageLoader.GetList(data.Tables[0]);

                return messages;
            }
            return null;
        }

        public int LoadMessagesCount(Guid idKizErrNotifyGlobal, bool isAdmin)
        {
            // Builds the call text inline. With isAdmin true it becomes
            // "USP_KIZ_ERR_MESSAGES_COUNT_LOAD '<guid>', 1", and the method returns the first cell
            // of the result, or 0.
            var sqlQuery = string.Format("USP_KIZ_ERR_MESSAGES_COUNT_LOAD '{0}', {1}", idKizErrNotifyGlobal, isAdmin ? 1 : 0);
            var ds = this.dataService.Execute(sqlQuery);
            int count = this.GetFirstValue(ds);
            return count;
        }

        public int SetKizErrorForProcessing(Guid idUser)
        {
            // Returns the number that the procedure puts in the first cell of its first result
            // set, or 0 when there is none.
            var sqlQuery = string.Format("EXEC USP_KIZ_ERR_NOTIFY_SET '{0}'", idUser);
            var ds = this.dataService.Execute(sqlQuery);
            int count = this.GetFirstValue(ds);
            return count;
        }

        public bool SetKizErrorForProcessed(Guid idKizErrNotify2KizDocGlobal)
        {
            // The UPDATE and SELECT @@ROWCOUNT run in one batch, so the result set carries the
            // number of rows just updated; the method returns true when at least one link row
            // matched.
            var sqlQuery = string.Format(@"UPDATE KIZ_ERR_NOTIFY_2_KIZ_DOC SET PROCESSED = 1 WHERE ID_KIZ_ERR_NOTIFY_2_KIZ_DOC_GLOBAL = '{0}' 
                                           SELECT @@ROWCOUNT", idKizErrNotify2KizDocGlobal);
            var ds = this.dataService.Execute(sqlQuery);
            int count = this.GetFirstValue(ds);
            if (count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks each level in turn and returns 0 for a null dataset, no tables, no rows, or an
        /// empty item array; otherwise the first cell is converted through Utils.GetInt.
        /// </summary>
        private int GetFirstValue(DataSet ds)
        {
            if (ds != null && ds.Tables.Count != 0 && ds.Tables[0].Rows.Count != 0 &&
                ds.Tables[0].Rows[0].ItemArray != null && ds.Tables[0].Rows[0].ItemArray.Length > 0)
            {
                return Utils.GetInt(ds.Tables[0].Rows[0].ItemArray[0]);
            }
            return 0;
        }

        public void Save(KIZ_ERR_NOTIFY obj)
        {
            // The XML is built before the connection opens. Its InnerXml is passed as NText, and
            // the using block closes the connection after the call.
            var doc = this.GetDocument(obj);
            using (var sqlConnection = new SqlConnection(this.dataService.ConnectionString))
            {
                SqlCommandEx command = new SqlCommandEx("USP_KIZ_ERR_NOTIFY_SAVE", sqlConnection);
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.Add(new SqlParameter("@XML_DATA", SqlDbType.NText)).Value = doc.InnerXml;
                sqlConnection.Open();
                command.ExecuteNonQuery();
            }
            
        }

        public void Delete(Guid idKizErrNotifyGlobal)
        {
            // Soft delete: the row stays in place and DATE_DELETED is stamped with the server's
            // current time.
            string sql = string.Format("UPDATE KIZ_ERR_NOTIFY SET DATE_DELETED = GETDATE() WHERE ID_KIZ_ERR_NOTIFY_GLOBAL = '{0}'", idKizErrNotifyGlobal);
            this.dataService.Execute(sql);
        }

        public void Restore(Guid idKizErrNotifyGlobal)
        {
            // Undoes Delete by clearing DATE_DELETED on the same row.
            string sql = string.Format("UPDATE KIZ_ERR_NOTIFY SET DATE_DELETED = NULL WHERE ID_KIZ_ERR_NOTIFY_GLOBAL = '{0}'", idKizErrNotifyGlobal);
            this.dataService.Execute(sql);
        }

        /// <summary>
        /// Produces a root element named XML wrapping a KIZ_ERR_NOTIFY element, which the object
        /// fills through its own ToXml.
        /// </summary>
        private XmlDocument GetDocument(KIZ_ERR_NOTIFY kizErrNotify)
        {
            XmlDocument doc = new XmlDocument();
            XmlNode root = Utils.AddNode(doc, "XML");
            XmlNode kiz = Utils.AddNode(root, "KIZ_ERR_NOTIFY");
            kizErrNotify.ToXml(kiz);
            return doc;
        }
    }
}

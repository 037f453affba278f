/*
 * Loads, lists and saves query-log records through stored procedures, and turns the returned
 * tables into QUERY_LOG objects with one shared SqlLoader. The data service and the loader are
 * created on first use and then reused. Each List and Save call opens its own SqlConnection from
 * the service's connection string and disposes it on exit. Save accepts a QueryLogWrapper or a
 * bare QUERY_LOG. For a wrapper, SaveState runs first so that its DataSet is packed and signed
 * into the record. The record is then written as an XML/ROW document, with its signature and
 * result bytes sent alongside as binary parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.MetaData.Server;
using System.Data;
using ralraRex.QueryExecutor.BusinessObject;
using System.Xml;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using System.Data.SqlClient;

namespace ralraRex.QueryExecutor.BusinessLogic
{
    public class QUERY_LOG_BL : ServerComponent
    {
        private DataService_BL _dataService;

        /// <summary>
        /// Created on first access and reused afterwards. Reading Loader also triggers this,
        /// because the loader is built over the service.
        /// </summary>
        private DataService_BL DataService
        {
            get
            {
                return _dataService ?? (_dataService = new DataService_BL());
            }
        }

        private SqlLoader<QUERY_LOG> _loader;

        /// <summary>
        /// Built over DataService on first access, so every load in this component maps rows with
        /// the same loader instance.
        /// </summary>
        private SqlLoader<QUERY_LOG> Loader
        {
            get
            {
                return _loader ?? (_loader = new SqlLoader<QUERY_LOG>(DataService));
            }
        }

        /// <summary>
        /// Драгрузка из базы записи лога
        /// </summary>
        // ReSharper disable InconsistentNaming
        public QUERY_LOG Load(Guid itemId)
        {
            // ReSharper restore InconsistentNaming
            var dataSet = DataService.Execute(string.Format("EXEC USP_QUERY_LOG_LOAD '{0}'", itemId));
            // Returns null when there is no data set, no table, or no row. When rows exist, only
            // the first mapped object is returned, even if the procedure yields several rows.
            if (dataSet == null || dataSet.Tables.Count < 1 || dataSet.Tables[0].Rows.Count < 1)
            {
                return null;
            }

            return Loader.GetList(dataSet.Tables[0])[0];
        }

        public List<QUERY_LOG> List(Guid queryId, DateTime dateFrom, DateTime dateTo, string filter)
        {
            using (var connection = new SqlConnection(DataService.ConnectionString))
            {
                using (var cmd = new SqlCommandEx("USP_QUERY_LOG_LIST", connection))
                {
                    // The listing is scoped to the current user's id from the security context,
                    // not to any value the caller passes.
                    cmd.AddParameterIn("@ID_USER", SqlDbType.VarChar, SecurityContextEx.Context.User.Id_user);
                    cmd.AddParameterIn("@ID_QUERY_GLOBAL", SqlDbType.UniqueIdentifier, queryId);
                    // Any date before 1900 is sent as NULL instead of a value. This includes an
                    // unset default(DateTime), whose Year is 1. For example, passing
                    // default(DateTime) for dateTo sends @DATE_TO as DBNull.
                    cmd.AddParameterIn("@DATE_FROM", SqlDbType.DateTime, dateFrom.Year >= 1900 ? (object)dateFrom : DBNull.Value);
                    cmd.AddParameterIn("@DATE_TO", SqlDbType.DateTime, dateTo.Year >= 1900 ? (object)dateTo : DBNull.Value);
                    cmd.AddParameterIn("@FILTER", SqlDbType.NVarChar, filter);
                    cmd.SqlCommand.CommandType = CommandType.StoredProcedure;
                    var sqlDataAdapter = new SqlDataAdapter(cmd.SqlCommand);
                    var ds = new DataSet();
                    connection.Open();
                    sqlDataAdapter.Fill(ds);
                    // An empty result gives an empty list rather than null, unlike Load.
                    if (ds.Tables.Count < 1 || ds.Tables[0].Rows.Count < 1)
                    {
                        return new List<QUERY_LOG>();
                    }

                    return Loader.GetList(ds.Tables[0]);
                }

            }
        }

        /// <summary>
        /// Добавить запись в лог
        /// </summary>
        // ReSharper disable InconsistentNaming
        public void Save(QueryLogWrapper item)
        // ReSharper restore InconsistentNaming
        {
            // SaveState serializes the wrapper, and its ToXml rewrites RESULT and SIGNED_HASH when
            // the DataSet differs from the stored bytes. It must run before the save so the
            // parameters below carry the updated result and signature.
            item.SaveState();
            Save(item.QueryLog);
        }

        /// <summary>
        /// Добавить запись в лог
        /// </summary>
        // ReSharper disable InconsistentNaming
        public void Save(QUERY_LOG item)
        // ReSharper restore InconsistentNaming
        {
            // Only the fields QUERY_LOG.ToXml writes go into the XML. RESULT and SIGNED_HASH are
            // not among them and are passed as separate binary parameters.
            var doc = new XmlDocument();
            var rootGroups = Utils.AddNode(doc, "XML", (string)null);

            var xmlNode = Utils.AddNode(rootGroups, "ROW", (string)null);
            item.ToXml(xmlNode);

            using (var connection = new SqlConnection(DataService.ConnectionString))
            {
                using (var cmd = new SqlCommandEx("USP_QUERY_LOG_SAVE", connection))
                {
                    // The modifier sent is the current user's global id, not the record's
                    // ID_MODIFIER field.
                    cmd.AddParameterIn("@ID_MODIFIER", SqlDbType.UniqueIdentifier, SecurityContextEx.Context.User.Id_user_global);
                    cmd.AddParameterIn("@SIGNED_HASH", SqlDbType.Binary, item.SIGNED_HASH);
                    cmd.AddParameterIn("@XML_DATA", SqlDbType.NText, doc.InnerXml);
                    cmd.AddParameterIn("@RESULT", SqlDbType.Image, item.RESULT);
                    cmd.SqlCommand.CommandType = CommandType.StoredProcedure;
                    connection.Open();
                    cmd.ExecuteNonQuery();
                }
            }

        }
    }
}

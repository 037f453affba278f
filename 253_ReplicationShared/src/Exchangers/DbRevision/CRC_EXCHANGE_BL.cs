/*
 * Writes exchange records to the database and opens request sessions for them, always through
 * stored procedures called via CustomDataService. Save wraps the record's ToXml output in an
 * XML/CRC_EXCHANGE document and passes it as one text parameter. Load reads a record back by its
 * global id. ExportSession chains the steps: it builds a record from a parameter collection, saves
 * it, then creates a session for that record's id and returns the session id.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Xml;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ReplicationShared.Exchangers.DbRevision
{
    public class CRC_EXCHANGE_BL
    {
        #region Public methods

        public void Save(CRC_EXCHANGE req)
        {
            XmlDocument doc = new XmlDocument();
            XmlNode head_node = doc.AddNode("XML");
            XmlNode node = head_node.AddNode("CRC_EXCHANGE");
            req.ToXml(node);

            CustomDataService.ExecStoredProc("CRC_EXCHANGE_SAVE", 
                CustomDataService.CreateSqlParameter("@XMLDATA", SqlDbType.NText, doc.InnerXml)).AsNonQuery();
        }

        public Guid CreateRequestSession(Guid id_replication_request)
        {
            // Despite its name, this input parameter carries the id passed in by the caller, which
            // ExportSession supplies as the saved record's ID_CRC_EXCHANGE.
            SqlParameter id_crc_exchange_request = new SqlParameter("@ID_CRC_EXCHANGE", SqlDbType.UniqueIdentifier);
            id_crc_exchange_request.Direction = ParameterDirection.Input;
            id_crc_exchange_request.Value = id_replication_request;

            SqlParameter id_session = new SqlParameter("@ID_SESSION", SqlDbType.UniqueIdentifier);
            id_session.Direction = ParameterDirection.Output;

            CustomDataService.ExecStoredProc("CRC_EXCHANGE_CREATE_REQUEST_SESSION", id_crc_exchange_request, id_session).
                AsNonQuery();

            // The output parameter is only filled once the procedure has run; Utils.GetGuid
            // converts its value to a Guid.
            return Utils.GetGuid(id_session.Value);
        }
        #endregion

        #region Load

        public CRC_EXCHANGE Load(Guid id_global)
        {
            DataSet ds = CustomDataService.ExecText(
                "EXEC CRC_EXCHANGE_LOAD @ID_GLOBAL",
                CustomDataService.CreateSqlParameter("@ID_GLOBAL", SqlDbType.UniqueIdentifier, id_global)).AsDataSet();
                

            // Only the first row of the first table is used; with no table or no rows the method
            // returns null, so callers must check for it.
            if (ds.Tables.Count > 0)
            {
                SqlLoader<CRC_EXCHANGE> loader = new SqlLoader<CRC_EXCHANGE>();
                List<CRC_EXCHANGE> lst = loader.GetList(ds.Tables[0]);
                if (lst.Count > 0)
                    return lst[0];
            }
            return null;
        }

        #endregion

        #region Export

        public Guid ExportSession(ICrcExchangeParamCollection paramCollection, Guid id_contractor_to)
        {
            CRC_EXCHANGE item = new CRC_EXCHANGE();
            item.SetParamsFromParamCollection(paramCollection);

            item.ID_CONTRACTOR_TO = id_contractor_to;
            // A record created here is explicitly linked to no earlier request.
            item.ID_CRC_EXCHANGE_REQUEST = Guid.Empty;

            // The record is saved before its id is handed to CreateRequestSession, so the session
            // procedure receives the id of a record already written.
            this.Save(item);
            return this.CreateRequestSession(item.ID_CRC_EXCHANGE);
        }
        #endregion
    }
}

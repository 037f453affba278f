/*
 * Saves, loads, deletes and restores CURRENT_ACCOUNT records through stored procedures. Save
 * serialises the account to XML and runs it on its own SqlConnection built from bl's connection
 * string. Load goes through CustomDataService with typed parameters and maps rows with the loader
 * field. Delete and Restore run EXEC text commands on bl. Both fields are set at construction, and
 * no constructor takes a connection string.
 */
using System;
using System.Collections.Generic;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.Dictionary.BusinessObjects;
using System.Xml;
using System.Data.SqlClient;
using ralraRex.CommonEx.Base.BlUtils;


namespace ralraRex.Dictionary.Server
{
    public class CURRENT_ACCOUNT_BL
    {

        public void Save(CURRENT_ACCOUNT current_account)
        {
            XmlDocument doc = new XmlDocument();
            XmlNode node = doc.AddNode("XML", null);
            // The account's ToXml output goes under a single XML root, and the text of that
            // document is sent as @XMLDATA.
            current_account.ToXml(node);

            using (SqlConnection conn = new SqlConnection(bl.ConnectionString))
            {
                SqlCommandEx comm = new SqlCommandEx("USP_CURRENT_ACCOUNT_SAVE", conn);
                comm.CommandType = System.Data.CommandType.StoredProcedure;

                comm.Parameters.Add(new SqlParameter("@XMLDATA", System.Data.SqlDbType.NText)).Value = doc.InnerXml;

                conn.Open();
                comm.ExecuteNonQuery();
            }
        }

        public CURRENT_ACCOUNT Load(Guid id_current_account_global, long id_contractor)
        {
            // Guid.Empty for the account and 0 for the contractor are each sent as DBNull. For
            // example, (Guid.Empty, 15) sends NULL and 15.
            object id_account = System.DBNull.Value;

            if (id_current_account_global != System.Guid.Empty)
            {
                id_account = id_current_account_global;
            }

            object id_contr = System.DBNull.Value;

            if (id_contractor != 0)
            {
                id_contr = id_contractor;
            }

            var ds = CustomDataService.ExecStoredProc("USP_CURRENT_ACCOUNT_LOAD", new [] 
            {
                 CustomDataService.CreateSqlParameter("@ID_ACCOUNT_GLOBAL", System.Data.SqlDbType.UniqueIdentifier, id_account),
                 CustomDataService.CreateSqlParameter("@ID_CONTRACTOR", System.Data.SqlDbType.BigInt, id_contr),
            }).AsDataSet();

            // Anything other than exactly one row yields null, including several matching rows or
            // no result table.
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count != 1)
            {
                return null;
            }
            else
            {
                return loader.GetList(ds.Tables[0])[0];
            }
        }

        public void Delete(Guid id_current_account_global)
        {
            // BlUtils.GuidToString supplies the argument text placed after the procedure name.
            bl.Execute(string.Format("EXEC USP_CURRENT_ACCOUNT_DELETE {0}", BlUtils.GuidToString(id_current_account_global)));
        }

        public void Restore(Guid id_current_account_global)
        {
            // Same command shape as Delete, using the restore procedure.
            bl.Execute(string.Format("EXEC USP_CURRENT_ACCOUNT_RESTORE {0}", BlUtils.GuidToString(id_current_account_global)));
        }

        /// <summary>
        /// Supplies the connection string for Save and executes the Delete and Restore commands.
        /// </summary>
        DataService_BL bl = new DataService_BL();

        /// <summary>
        /// Maps the single row accepted by Load.
        /// </summary>
        SqlLoader<CURRENT_ACCOUNT> loader = new SqlLoader<CURRENT_ACCOUNT>();

    }
}

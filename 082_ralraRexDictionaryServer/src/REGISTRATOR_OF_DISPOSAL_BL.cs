/*
 * Loads, saves and deletes registrators of disposal against SQL Server, using the default
 * connection string or one supplied to the constructor, both held in a DataService_BL.
 * LoadServerLight fills a DataSet from a listing procedure and maps it to light objects.
 * LoadServer runs a load procedure through the data service and maps its first table. SaveServer
 * sends the object as XML, and Delete passes the id with a bit flag. Apart from the two fields set
 * in the constructors, no state carries over between calls.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Xml;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using System.Data;

namespace ralraRex.Dictionary.Server
{
    public class REGISTRATOR_OF_DISPOSAL_BL
    {
        /// <summary>
        /// Both fields are set in each constructor, and the loader is bound to the same data
        /// service as the one used for commands.
        /// </summary>
        private DataService_BL dataService;
        private SqlLoader<REGISTRATOR_OF_DISPOSAL> loader;
        
        public REGISTRATOR_OF_DISPOSAL_BL()
        {
            dataService = new DataService_BL();
            loader = new SqlLoader<REGISTRATOR_OF_DISPOSAL>("REGISTRATOR_OF_DISPOSAL", dataService);
        }

        /// <summary>
        /// Points the same operations at another database; apart from that, this constructor
        /// matches the parameterless one.
        /// </summary>
        public REGISTRATOR_OF_DISPOSAL_BL(string connectionString)
        {
            dataService = new DataService_BL(connectionString);
            loader = new SqlLoader<REGISTRATOR_OF_DISPOSAL>("REGISTRATOR_OF_DISPOSAL", dataService);
        }

        public List<REGISTRATOR_OF_DISPOSAL_LIGHT> LoadServerLight()
        {
            using (var conn = new SqlConnection(dataService.ConnectionString))
            {
                conn.Open();
                // This local loader shadows the loader field and maps the light type, not
                // REGISTRATOR_OF_DISPOSAL.
                var loader = new SqlLoader<REGISTRATOR_OF_DISPOSAL_LIGHT>();
                using (var comm = new ralraRex.MetaData.Server.SqlCommandEx("PL_REGISTRATOR_OF_DISPOSAL", conn))
                {
                    comm.AddParameterIn("@ID_REGISTRATOR", System.Data.SqlDbType.BigInt, null);
                    comm.AddParameterIn("@SHOW_DELETED", System.Data.SqlDbType.Bit, false);
                    var dataAdapter = new SqlDataAdapter(comm.SqlCommand);
                    // Setting CommandType after creating the adapter works because the adapter
                    // keeps the command object itself and reads its settings only when Fill runs.
                    comm.CommandType = System.Data.CommandType.StoredProcedure;
                    var ds = new DataSet();
                    dataAdapter.Fill(ds);
                    // Only the first result table is mapped; if the procedure returns no result
                    // set, indexing Tables[0] throws.
                    var result = loader.GetList(ds.Tables[0]);
                    return result;
                }
            }
        }

        public REGISTRATOR_OF_DISPOSAL LoadServer(long idRegistrator)
        {
            // The id is formatted into the call text; for example, 42 produces the procedure name
            // followed by 42.
            var result = dataService.Execute(String.Format("USP_REGISTRATOR_OF_DISPOSAL_LOAD_SERVER {0}", idRegistrator));
            // A missing result is raised as an error, while a result whose first table is empty
            // leads to null below.
            if (result == null || result.Tables.Count == 0)
            {
                throw new Exception("Ошибка при вызове USP_REGISTRATOR_OF_DISPOSAL_LOAD_SERVER");
            }

            var registratorOfDisposalList = this.loader.GetList(result.Tables[0]);
            if (registratorOfDisposalList.Count == 0)
            {
                return null;
            }

            // Only the first mapped row is returned; any others are ignored.
            var registratorOfDisposal = registratorOfDisposalList[0];

            return registratorOfDisposal;
        }

        public void SaveServer(REGISTRATOR_OF_DISPOSAL registratorOfDisposal)
        {
            var document = new XmlDocument();
            var rootElement = Utils.AddNode(document, "XML");
            // Unlike REGISTER_PRICE_BL.Save, the object writes itself directly under the XML root,
            // with no ROW node in between.
            registratorOfDisposal.ToXml(rootElement);
            
            using (var connection = new SqlConnection(dataService.ConnectionString))
            {
                connection.Open();
                var cmd = new SqlCommand("USP_REGISTRATOR_OF_DISPOSAL_SAVE_SERVER", connection);
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.Parameters.Add("@XMLDATA", System.Data.SqlDbType.NText).Value = document.InnerXml;
                cmd.ExecuteNonQuery();
            }
        }

        public void Delete(long itemId, bool deleting)
        {
            using (var connection = new SqlConnection(dataService.ConnectionString))
            {
                connection.Open();
                var cmd = new ralraRex.MetaData.Server.SqlCommandEx("USP_REGISTRATOR_OF_DISPOSAL_DEL", connection);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.AddParameterIn("@ID_REGISTRATOR", System.Data.SqlDbType.BigInt, itemId);
                // The bool is sent as 1 or 0 for the bit parameter.
                cmd.AddParameterIn("@DELETING", System.Data.SqlDbType.Bit, deleting ? 1 : 0);
                cmd.ExecuteNonQuery();

            }
        }
    }
}

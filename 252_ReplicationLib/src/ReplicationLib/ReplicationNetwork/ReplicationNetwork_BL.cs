/*
 * Loads, saves, deletes, restores and copies replication networks through stored procedures run by
 * ReplicationConnection. Both load paths execute a procedure that returns a data set and hand it
 * to LoadInternal, which builds the network from the first table and its items from the second,
 * then attaches its replication config. Saving and copying serialize the network into an XML
 * document under an XML root and a REPLICATION_NETWORK element and pass its text as one parameter.
 * Two further helpers list the recipient configs of a network config and check whether a global
 * code is unique.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Xml;

using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

using ralraRex.Replication;

using ReplicationLib.ReplConfig;

namespace ReplicationLib.ReplicationNetwork
{
    public class ReplicationNetwork_BL
    {
        /// <summary>
        /// Looks the network up by its own id; LoadByReplicationConfig finds it through the id of
        /// its config instead.
        /// </summary>
        public static REPLICATION_NETWORK Load(Guid aIdReplicationNetwork)
        {
            SqlCommand cmd = new SqlCommand("USP_REPLICATION_NETWORK_LOAD");
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@ID_REPLICATION_NETWORK", SqlDbType.UniqueIdentifier).Value = aIdReplicationNetwork;

            DataSet ds = ReplicationConnection.Execute(cmd);

            return LoadInternal(ds);
        }

        public static REPLICATION_NETWORK LoadByReplicationConfig(Guid aIdReplicationConfig)
        {
            SqlCommand cmd = new SqlCommand("USP_REPLICATION_NETWORK_LOAD_BY_REPLICATION_CONFIG");
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@ID_REPLICATION_CONFIG", SqlDbType.UniqueIdentifier).Value = aIdReplicationConfig;

            DataSet ds = ReplicationConnection.Execute(cmd);

            return LoadInternal(ds);
        }
        
        /// <summary>
        /// Expects the network row in table 0 and, optionally, item rows in table 1. If no network
        /// row loads, an empty REPLICATION_NETWORK is used, so callers get an object rather than
        /// null; its config is then loaded with whatever ID_REPLICATION_CONFIG that empty object
        /// holds.
        /// </summary>
        private static REPLICATION_NETWORK LoadInternal(DataSet aDs)
        {
            SqlLoaderEx<REPLICATION_NETWORK> replicationNetworkLoader = new SqlLoaderEx<REPLICATION_NETWORK>();

            REPLICATION_NETWORK replicationNetwork = replicationNetworkLoader.LoadItem(aDs.Tables[0]) ?? new REPLICATION_NETWORK();

            // Replication network items...

            if (aDs.Tables.Count > 1)
            {
                // Items are assigned only when the procedure returned a second table; otherwise
                // ReplicationNetworkItems keeps whatever the loaded or new object already had.
                SqlLoaderEx<REPLICATION_NETWORK_ITEM> replicationNetworkItemLoader = new SqlLoaderEx<REPLICATION_NETWORK_ITEM>();
                replicationNetwork.ReplicationNetworkItems = replicationNetworkItemLoader.GetList(aDs.Tables[1]);
            }

            // Replication config

            ralraRex.Replication.REPLICATION_CONFIG_BL rcrc = new ralraRex.Replication.REPLICATION_CONFIG_BL();
            // Uses the config class from the ralraRex.Replication namespace, not the one in
            // ReplicationLib.ReplConfig; the false argument is passed through to its Load.
            replicationNetwork.ReplicationConfig = rcrc.Load(replicationNetwork.ID_REPLICATION_CONFIG, false);

            return replicationNetwork;
        }
        
        /// <summary>
        /// The network writes itself into the REPLICATION_NETWORK element, and the finished
        /// document goes to the XmlDocument overload.
        /// </summary>
        public static void Save(REPLICATION_NETWORK aReplicationNetwork)
        {
            // Create XML

            XmlDocument xmlDoc = new XmlDocument();
            XmlNode xmlRoot = Utils.AddNode(xmlDoc, "XML");

            XmlNode xmlMain = Utils.AddNode(xmlRoot, "REPLICATION_NETWORK");
            aReplicationNetwork.ToXml(xmlMain); 

            Save(xmlDoc);
        }

        public static void Save(XmlDocument aDoc)
        {
            SqlCommand cmd = new SqlCommand("USP_REPLICATION_NETWORK_SAVE");
            cmd.CommandType = CommandType.StoredProcedure;
            // The whole document travels as InnerXml text in one NText parameter, so the procedure
            // receives the root element and everything below it.
            cmd.Parameters.Add("@XMLDATA", SqlDbType.NText).Value = aDoc.InnerXml;

            ReplicationConnection.Execute(cmd);
        }

        public static void Delete(Guid aIdReplicationNetwork)
        {
            // The Guid is formatted into the statement text in quotes rather than sent as a
            // parameter.
            string sql = String.Format("EXEC USP_REPLICATION_NETWORK_DELETE '{0}'", aIdReplicationNetwork);

            ReplicationConnection.ExecuteNonQuery(sql);
        }

        public static void Undelete(Guid aIdReplicationNetwork)
        {
            // Mirrors Delete, but calls the undelete procedure.
            string sql = String.Format("EXEC USP_REPLICATION_NETWORK_UNDELETE '{0}'", aIdReplicationNetwork);

            ReplicationConnection.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// Builds the same XML shape as Save but sends it to the copy procedure.
        /// </summary>
        public static void Copy(REPLICATION_NETWORK aReplicationNetwork)
        {
            // Create XML

            XmlDocument xmlDoc = new XmlDocument();
            XmlNode xmlRoot = Utils.AddNode(xmlDoc, "XML");

            XmlNode xmlMain = Utils.AddNode(xmlRoot, "REPLICATION_NETWORK");
            aReplicationNetwork.ToXml(xmlMain);

            Copy(xmlDoc);
        }

        public static void Copy(XmlDocument aDoc)
        {
            SqlCommand cmd = new SqlCommand("USP_REPLICATION_NETWORK_COPY");
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@XMLDATA", SqlDbType.NText).Value = aDoc.InnerXml;

            ReplicationConnection.Execute(cmd);
        }

        public static List<ReplicationLib.ReplConfig.REPLICATION_CONFIG> GetReplicationConfigListOfRecipientsByNetwork(ReplicationLib.ReplConfig.REPLICATION_CONFIG rcNetwork)
        {
            SqlCommand cmd = new SqlCommand("USP_GET_REPLICATION_CONFIG_LIST_OF_RECIPIENTS_BY_NETWORK");
            cmd.CommandType = CommandType.StoredProcedure;
            // Only the id of the network's config is sent, and the result is read from the first
            // returned table.
            cmd.Parameters.Add("@ID_REPLICATION_CONFIG", SqlDbType.UniqueIdentifier).Value = rcNetwork.ID_REPLICATION_CONFIG;

            DataSet ds = ReplicationConnection.Execute(cmd);

            SqlLoaderEx<ReplicationLib.ReplConfig.REPLICATION_CONFIG> replicationConfigLoader = new SqlLoaderEx<ReplicationLib.ReplConfig.REPLICATION_CONFIG>();
            List<ReplicationLib.ReplConfig.REPLICATION_CONFIG> listofrole = replicationConfigLoader.GetList(ds.Tables[0]);

            return listofrole;
        }

        public static bool CheckUniqueGlobalCode(ReplicationLib.ReplConfig.REPLICATION_CONFIG aReplicationConfig)
        {
            using (var sqlStoredProc = new SqlCommandEx("REPL_CHECK_UNIQUE_GLOBAL_CODE", ReplicationConnection.Connection))
            {
                sqlStoredProc.CommandType = CommandType.StoredProcedure;
                sqlStoredProc.Parameters.Add("@ID_REPLICATION_CONFIG", SqlDbType.UniqueIdentifier).Value = aReplicationConfig.ID_REPLICATION_CONFIG;
                sqlStoredProc.Parameters.Add("@GLOBAL_CODE", SqlDbType.VarChar).Value = aReplicationConfig.GLOBAL_CODE;

                // The cast unboxes the scalar, so the procedure must return an int, and a null or
                // any other type throws; only a result of 1 returns true.
                object res = sqlStoredProc.ExecuteScalar();

                int ires = (int)res;
                return ires == 1;
            }
        }
    }
}

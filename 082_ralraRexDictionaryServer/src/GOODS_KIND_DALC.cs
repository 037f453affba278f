/*
 * Gives list, load, delete and save access to goods-kind records through stored procedures,
 * opening a new connection per call. Row mapping for List and Load is left to the base class's
 * LoadUniversal, which receives the open reader. Save sends the item as XML and returns the key
 * from an input-output parameter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ralraRex.BusinessObjects;
using ralraRex.Common;
using ralraRex.Interfaces;
using Dapper;
using ralraRex.MetaData.Core;
using ralraRex.Dictionary.BusinessObjects;
using System.Xml;
using Utils = ralraRex.Interfaces.Utils;

namespace ralraRex.Dictionary.Server
{
	public class GOODS_KIND_DALC : DALCBase {
		public GOODS_KIND_DALC()
			: base(typeof(GOODS_KIND), "GOODS_KIND", "GOODS_KIND")
		{
			// The base class gets the business type and the same name twice, and a LowerMapper is
			// installed before any query runs.
			mapper = new LowerMapper();
		}

		public IList List(string filter)
		{
            using (SqlConnection conn = new SqlConnection(ralraRex.Common.ConfigSystem.Configuration.ConnectionString))
            {
                conn.Open();

                SqlCommand command = new SqlCommand("USP_GOODS_KIND_LIST", conn);
                command.Parameters.Add("@filter", SqlDbType.VarChar).Value = Utils.GetString(filter);
                command.CommandType = CommandType.StoredProcedure;

                SqlDataReader reader = command.ExecuteReader();

                // LoadUniversal is called inside the using block, while the connection and its
                // reader are still open.
                return LoadUniversal(reader);
            }
		}

		public GOODS_KIND Load(long itemId)
		{
            using (SqlConnection conn = new SqlConnection(ralraRex.Common.ConfigSystem.Configuration.ConnectionString))
            {
                conn.Open();

                SqlCommand command = new SqlCommand("USP_GOODS_KIND_LOAD", conn);
                command.Parameters.Add("@itemId", SqlDbType.BigInt).Value = itemId;
                command.CommandType = CommandType.StoredProcedure;

                SqlDataReader reader = command.ExecuteReader();

                // Reuses the same mapping and returns the first mapped row as GOODS_KIND. It
                // returns null when there is no row or when that row is not a GOODS_KIND.
                IList list = LoadUniversal(reader);
                if (list.Count > 0)
                    return list[0] as GOODS_KIND;
                else
                    return null;
            }
		}

        /// <summary>
        /// Sends the key and the deleting flag to the delete procedure, whose effect is decided
        /// inside the procedure.
        /// </summary>
        public void Delete(long itemId, bool deleting)
        {
            using (SqlConnection conn = new SqlConnection(ralraRex.Common.ConfigSystem.Configuration.ConnectionString))
            {
                conn.Open();

                SqlCommand command = new SqlCommand("USP_GOODS_KIND_DEL", conn);
                command.Parameters.Add("@itemId", SqlDbType.BigInt).Value = itemId;
                command.Parameters.Add("@deleting", SqlDbType.Bit).Value = deleting;

                command.CommandType = CommandType.StoredProcedure;

                command.ExecuteNonQuery();
            }
        }

		public long Save(Int32 userId, GOODS_KIND item) {
            XmlDocument document = new XmlDocument();
            XmlNode xmlNode = DalcUtils.AddNode(document, document, "xml");
            XmlNode node = DalcUtils.AddNode(document, xmlNode, "row");
            item.ToXml(document, node);
			
			using (SqlConnection conn = new SqlConnection(ralraRex.Common.ConfigSystem.Configuration.ConnectionString)) {
				conn.Open();

				SqlCommand command = new SqlCommand("USP_GOODS_KIND_SAVE", conn);
				DalcUtils.AddParameterIO(command, "@itemId", SqlDbType.BigInt, 8, item.ID_GOODS_KIND);
				command.Parameters.Add("@userId", SqlDbType.BigInt).Value = userId;
				command.Parameters.Add("@xmlData", SqlDbType.NText).Value = document.InnerXml;

				command.CommandType = CommandType.StoredProcedure;
				command.ExecuteNonQuery();

				long id = (long)command.Parameters["@itemId"].Value;

				return id;
			}
		}
	}
}

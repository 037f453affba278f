/*
 * Reads, saves and deletes goods-information records through stored procedures, opening a new SQL
 * connection from the configured connection string in each method and closing it when the using
 * block ends. List and Load map each result row by hand into GOODS_INFORMATION objects, parsing
 * the content type from its stored text and filling INFORMATION from a serialized string. Save
 * wraps one item as XML and reads the record key back from an input-output parameter. SaveList
 * sends a caller-built XML document and turns each returned row into an ErrorInfo. Delete passes
 * the key and a deleting flag straight to its procedure.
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
using ralraRex.Common.Enumeration;
using ralraRex.Common.EnumConverters;
using System.Xml;
using Utils = ralraRex.Interfaces.Utils;

namespace ralraRex.Dictionary.Server {
	/// <summary>
	/// Internal, so only code in this assembly can construct it.
	/// </summary>
	internal class GOODS_INFORMATION_DALC : DALCBase {
		public GOODS_INFORMATION_DALC()
			: base(typeof(GOODS_INFORMATION), "GOODS_INFORMATION", "MV_GOODS_INFORMATION") {
			mapper = new LowerMapper();
		}

		/// <summary>
		/// Returns every row the list procedure yields for the filter, in reader order; an empty
		/// result gives an empty list, never null.
		/// </summary>
		public IList<GOODS_INFORMATION> List(string filter) {
			using (SqlConnection conn = new SqlConnection(ralraRex.Common.ConfigSystem.Configuration.ConnectionString)) {
				conn.Open();

				SqlCommand command = new SqlCommand("USP_GOODS_INFORMATION_LIST", conn);
				// The filter goes through Utils.GetString and is bound as a VarChar parameter, so
				// how it is applied is decided inside the procedure.
				command.Parameters.Add("@filter", SqlDbType.VarChar).Value = Utils.GetString(filter);
				command.CommandType = CommandType.StoredProcedure;

				SqlDataReader reader = command.ExecuteReader();
				GOODS_INFORMATION instance;
				IList<GOODS_INFORMATION> list = new List<GOODS_INFORMATION>();
				while (reader.Read()) {
					instance = new GOODS_INFORMATION();

					instance.ID_GOODS = Utils.GetLong(reader["ID_GOODS"]);
					instance.ID_GOODS_INFORMATION = Utils.GetLong(reader["ID_GOODS_INFORMATION"]);
					instance.ID_CONTRACTOR = Utils.GetLong(reader["ID_CONTRACTOR"]);
					// CONTENT_TYPE is stored as text and is converted back with
					// EnumDescription.Parse, then cast to EGoodsInformationContentType.
					instance.CONTENT_TYPE = (EGoodsInformationContentType)EnumDescription.Parse(typeof(EGoodsInformationContentType), Utils.GetString(reader["CONTENT_TYPE"]));
					// CODE is not read from the result set, so every loaded row gets 0.
					instance.CODE = 0;
					instance.DATE_DELETED = Utils.GetDate(reader["DATE_DELETED"]);
					instance.DATE_CREATED = Utils.GetDate(reader["DATE_CREATED"]);
					instance.DESCRIPTION = Utils.GetString(reader["DESCRIPTION"]);
					// INFORMATION is filled in place from the serialized string column rather than
					// assigned, so a new instance must already hold a non-null INFORMATION object.
					instance.INFORMATION.ObjectFromString(Utils.GetString(reader["INFORMATION"]));
					instance.GOODS_NAME = Utils.GetString(reader["GOODS_NAME"]);
					instance.CONTRACTOR_NAME = Utils.GetString(reader["CONTRACTOR_NAME"]);

					list.Add(instance);
				}

				return list;
			}
		}

		/// <summary>
		/// Runs the load procedure for one key and maps rows exactly as List does. Returns the
		/// first row, or null when the procedure yields none; any further rows are read and then
		/// ignored.
		/// </summary>
		public GOODS_INFORMATION Load(long itemId) {
			using (SqlConnection conn = new SqlConnection(ralraRex.Common.ConfigSystem.Configuration.ConnectionString)) {
				conn.Open();

				SqlCommand command = new SqlCommand("USP_GOODS_INFORMATION_LOAD", conn);
				command.Parameters.Add("@itemId", SqlDbType.BigInt).Value = itemId;
				command.CommandType = CommandType.StoredProcedure;

				SqlDataReader reader = command.ExecuteReader();
				GOODS_INFORMATION instance;
				IList<GOODS_INFORMATION> list = new List<GOODS_INFORMATION>();
				while (reader.Read()) {
					instance = new GOODS_INFORMATION();

					instance.ID_GOODS = Utils.GetLong(reader["ID_GOODS"]);
					instance.ID_GOODS_INFORMATION = Utils.GetLong(reader["ID_GOODS_INFORMATION"]);
					instance.ID_CONTRACTOR = Utils.GetLong(reader["ID_CONTRACTOR"]);
					instance.CONTENT_TYPE = (EGoodsInformationContentType)EnumDescription.Parse(typeof(EGoodsInformationContentType), Utils.GetString(reader["CONTENT_TYPE"]));
					instance.CODE = 0;
					instance.DATE_DELETED = Utils.GetDate(reader["DATE_DELETED"]);
					instance.DATE_CREATED = Utils.GetDate(reader["DATE_CREATED"]);
					instance.DESCRIPTION = Utils.GetString(reader["DESCRIPTION"]);
					instance.INFORMATION.ObjectFromString(Utils.GetString(reader["INFORMATION"]));
					instance.GOODS_NAME = Utils.GetString(reader["GOODS_NAME"]);
					instance.CONTRACTOR_NAME = Utils.GetString(reader["CONTRACTOR_NAME"]);

					list.Add(instance);
				}

				if (list.Count > 0) {
					return list[0];
				}

				return null;
			}
		}

		public long Save(Int32 userId, GOODS_INFORMATION item) {
			XmlDocument document = new XmlDocument();
			XmlNode xmlNode = DalcUtils.AddNode(document, document, "xml");
			XmlNode node = DalcUtils.AddNode(document, xmlNode, "row");
			// ToXml writes the item's fields into the row node, and the whole document's InnerXml
			// becomes @xmlData.
			item.ToXml(document, node);

			using (SqlConnection conn = new SqlConnection(ralraRex.Common.ConfigSystem.Configuration.ConnectionString)) {
				conn.Open();

				SqlCommand command = new SqlCommand("USP_GOODS_INFORMATION_SAVE", conn);
				// @itemId carries the current ID_GOODS_INFORMATION in and the stored key out, so
				// it is added through AddParameterIO with a size of 8 bytes to match BigInt.
				DalcUtils.AddParameterIO(command, "@itemId", SqlDbType.BigInt, 8, item.ID_GOODS_INFORMATION);
				command.Parameters.Add("@userId", SqlDbType.BigInt).Value = userId;
				command.Parameters.Add("@xmlData", SqlDbType.NText).Value = document.InnerXml;

				command.CommandType = CommandType.StoredProcedure;
				command.ExecuteNonQuery();

				// Unboxing to long requires the procedure to leave a non-null bigint in the output
				// parameter.
				long id = (long)command.Parameters["@itemId"].Value;

				return id;
			}
		}

		/// <summary>
		/// Sends the caller's XML document in one call and returns one ErrorInfo per row the
		/// procedure reports. An empty list means the procedure returned no rows.
		/// </summary>
		public IList<ErrorInfo> SaveList(Int32 userId, XmlDocument doc) {
			IList<ErrorInfo> errors = new List<ErrorInfo>();

			using (SqlConnection conn = new SqlConnection(ralraRex.Common.ConfigSystem.Configuration.ConnectionString)) {
				conn.Open();

				SqlCommand command = new SqlCommand("USP_GOODS_INFORMATION_LIST_SAVE", conn);
				command.Parameters.Add("@userId", SqlDbType.BigInt).Value = userId;
				command.Parameters.Add("@xmlData", SqlDbType.NText).Value = doc.InnerXml;

				command.CommandType = CommandType.StoredProcedure;
				SqlDataReader reader = command.ExecuteReader();

				while (reader.Read()) {
					ErrorInfo error = new ErrorInfo();
					error.Code = Utils.GetLong(reader["ERROR_CODE"]);
					error.Description = Utils.GetString(reader["ERROR_DESCR"]);
					error.Message = Utils.GetString(reader["ERROR_MSG"]);
					errors.Add(error);
				}
			}

			return errors;
		}

        /// <summary>
        /// Passes the key and the deleting flag as a bit to the delete procedure. What the flag
        /// does is decided there, and nothing is returned.
        /// </summary>
        public void Delete(long itemId, bool deleting)
        {
            using (SqlConnection conn = new SqlConnection(ralraRex.Common.ConfigSystem.Configuration.ConnectionString))
            {
                conn.Open();

                SqlCommand command = new SqlCommand("USP_GOODS_INFORMATION_DEL", conn);
                command.Parameters.Add("@itemId", SqlDbType.BigInt).Value = itemId;
                command.Parameters.Add("@deleting", SqlDbType.Bit).Value = deleting;

                command.CommandType = CommandType.StoredProcedure;

                command.ExecuteNonQuery();
            }
        }


    }
}

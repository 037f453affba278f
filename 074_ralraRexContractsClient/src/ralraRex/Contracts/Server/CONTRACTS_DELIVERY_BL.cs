/*
 * Reads, saves and deletes contract delivery records through stored procedures, opening a new
 * SqlConnection per call with the connection string taken once from DataService_BL at
 * construction. List streams one or two result sets into CONTRACTS_DELIVERY objects and attaches
 * each item row to its parent delivery by the delivery's global id. Both public Save overloads
 * turn their input into an XDocument and pass it to the private Save. A single delivery and a
 * batch therefore reach the same procedure and differ only in the shape of the XML.
 */
using ralraRex.Contracts.BusinessObjects;
using ralraRex.MetaData.Server;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace ralraRex.Contracts.Server
{

	public class CONTRACTS_DELIVERY_BL
	{
		private string ConnectionString { get; set; }

		public CONTRACTS_DELIVERY_BL()
		{
			this.ConnectionString = new DataService_BL().ConnectionString;
		}
		
		/// <summary>
		/// Returns the deliveries of one contract. With withDetails false the procedure is told to
		/// skip details and the second result set is never read, so Items stay as the
		/// CONTRACTS_DELIVERY constructor left them.
		/// </summary>
		public List<CONTRACTS_DELIVERY> List(Guid idContracts, bool withDetails = true)
		{
			using (SqlConnection conn = new SqlConnection(ConnectionString))
			using (SqlCommand cmd = new SqlCommand("PL_CONTRACTS_DELIVERY", conn) { CommandType = CommandType.StoredProcedure })
			{
				cmd.Parameters.AddWithValue("ID_CONTRACTS_GLOBAL", idContracts);
				cmd.Parameters.AddWithValue("WITH_DETAILS", withDetails);

				conn.Open();
				using (var reader = cmd.ExecuteReader())
				{
					// Ordinals are resolved once before the loop; GetOrdinal throws if the
					// procedure stops returning any of these columns.
					int idContractsDeliveryOrdinal = reader.GetOrdinal("ID_CONTRACTS_DELIVERY_GLOBAL"),
						idContractsOrdinal = reader.GetOrdinal("ID_CONTRACTS_GLOBAL"),
						nameOrdinal = reader.GetOrdinal("NAME"),
						idContractorOrdinal = reader.GetOrdinal("ID_CONTRACTOR"),
						idContractorGlobalOrdinal = reader.GetOrdinal("ID_CONTRACTOR_GLOBAL"),
						contractorNameOrdinal = reader.GetOrdinal("CONTRACTOR_NAME"),
						dateFromOrdinal = reader.GetOrdinal("DATE_FROM"),
						dateToOrdinal = reader.GetOrdinal("DATE_TO");

					Dictionary<Guid, CONTRACTS_DELIVERY> cds = new Dictionary<Guid, CONTRACTS_DELIVERY>();

					while (reader.Read())
					{
						CONTRACTS_DELIVERY cd = new CONTRACTS_DELIVERY();

						cd.ID_CONTRACTS_DELIVERY_GLOBAL = reader.GetGuid(idContractsDeliveryOrdinal);
						cd.ID_CONTRACTS_GLOBAL = reader.GetGuid(idContractsOrdinal);
						cd.NAME = reader.GetString(nameOrdinal);
						cd.ID_CONTRACTOR = reader.GetInt64(idContractorOrdinal);
						cd.ID_CONTRACTOR_GLOBAL = reader.GetGuid(idContractorGlobalOrdinal);
						cd.CONTRACTOR_NAME = reader.GetString(contractorNameOrdinal);
						cd.DATE_FROM = reader.GetDateTime(dateFromOrdinal);
						cd.DATE_TO = reader.GetDateTime(dateToOrdinal);
						// Deliveries are keyed by id so that detail rows can find their parent; a
						// duplicate delivery id in the first result set makes Add throw.
						cds.Add(cd.ID_CONTRACTS_DELIVERY_GLOBAL, cd);
					}

					if (withDetails)
					{
						if (reader.NextResult())
						{
							int idContractsDeliveryItemOrdinal = reader.GetOrdinal("ID_CONTRACTS_DELIVERY_GLOBAL"),
								idGoodsOrdinal = reader.GetOrdinal("ID_GOODS"),
								quantityOrdinal = reader.GetOrdinal("QUANTITY"),
								idContractsGoodsOrdinal = reader.GetOrdinal("ID_CONTRACTS_GOODS_GLOBAL");

							while (reader.Read())
							{
								CONTRACTS_DELIVERY_ITEM item = new CONTRACTS_DELIVERY_ITEM();
								item.ID_CONTRACTS_DELIVERY_GLOBAL = reader.GetGuid(idContractsDeliveryItemOrdinal);
								item.ID_GOODS = reader.GetInt64(idGoodsOrdinal);
								item.QUANTITY = reader.GetInt32(quantityOrdinal);
								item.ID_CONTRACTS_GOODS_GLOBAL = reader.GetGuid(idContractsGoodsOrdinal);

								// An item whose delivery id is not among the rows read above makes
								// this lookup throw KeyNotFoundException.
								cds[item.ID_CONTRACTS_DELIVERY_GLOBAL].Items.Add(item);
							}
						}
					}
					return cds.Values.ToList();
				}
			}
		}

		public void Save(CONTRACTS_DELIVERY contractsDelivery)
		{
			this.Save(contractsDelivery.ToXDocument());
		}

		public void Save(IEnumerable<CONTRACTS_DELIVERY> list)
		{
			// Each delivery's element goes under one XML root, so a batch of N deliveries becomes
			// one call carrying N child elements.
			var xmlList = new XDocument(
				new XElement("XML",
					from cd in list
					select cd.ToXElement()
				)
			);

			this.Save(xmlList);
		}
		private void Save(XDocument xmlList)
		{
			using (var conn = new SqlConnection(ConnectionString))
			using (var cmd = new SqlCommand("USP_CONTRACTS_DELIVERY_SAVE", conn) { CommandType = CommandType.StoredProcedure })
			{
				// The whole document is sent as one string parameter, and parsing it is left to
				// the procedure.
				cmd.Parameters.AddWithValue("XML_DATA", xmlList.ToString());

				conn.Open();
				cmd.ExecuteNonQuery();
			}
		}

		public void Delete(Guid idContractsDelivery)
		{
			using (SqlConnection conn = new SqlConnection(ConnectionString))
			using (SqlCommand cmd = new SqlCommand("USP_CONTRACTS_DELIVERY_DELETE", conn) { CommandType = CommandType.StoredProcedure })
			{
				cmd.Parameters.AddWithValue("ID_CONTRACTS_DELIVERY_GLOBAL", idContractsDelivery);

				conn.Open();
				cmd.ExecuteNonQuery();
			}
		}
	}
}

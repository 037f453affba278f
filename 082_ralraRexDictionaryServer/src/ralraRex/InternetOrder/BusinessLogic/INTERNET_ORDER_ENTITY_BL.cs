/*
 * Loads and saves three related lists for one contractor: employees, DP entries and addresses.
 * List runs one procedure and splits its result set by table position. Save packs all three lists
 * into one XML document and sends it in a single procedure call.
 */
using System.Collections.Generic;
using ralraRex.InternetOrder.BusinessObjects;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using System.Data;
using System.Data.SqlClient;
using System.Xml;

namespace ralraRex.InternetOrder.BusinessLogic {
	public class INTERNET_ORDER_ENTITY_BL {
		private DataService_BL dataService;
		private SqlLoaderEx<INTERNET_ORDER_EMPLOYEE> employeeLoader = new SqlLoaderEx<INTERNET_ORDER_EMPLOYEE>();
		private SqlLoaderEx<INTERNET_ORDER_ADDRESS> addressLoader = new SqlLoaderEx<INTERNET_ORDER_ADDRESS>();
		private SqlLoaderEx<INTERNET_ORDER_DP> dpLoader = new SqlLoaderEx<INTERNET_ORDER_DP>();

		public INTERNET_ORDER_ENTITY_BL() {
			dataService = new DataService_BL();
		}

		public void List(long idContractor, out List<INTERNET_ORDER_EMPLOYEE> employeeList, out List<INTERNET_ORDER_DP> dpList, out List<INTERNET_ORDER_ADDRESS> addressList) {
			// The procedure must return its tables in the order employees, DP entries, addresses,
			// because each loader is bound to a fixed table index.
			string cmdText = string.Format("EXEC USP_INTERNET_ORDER_ENTITY_LIST {0}", idContractor);
			DataSet dataSet = dataService.Execute(cmdText);
			employeeList = employeeLoader.GetList(dataSet.Tables[0]);
			dpList = dpLoader.GetList(dataSet.Tables[1]);
			addressList = addressLoader.GetList(dataSet.Tables[2]);
		}

		public void Save(long idContractor, List<INTERNET_ORDER_EMPLOYEE> employeeList, List<INTERNET_ORDER_DP> dpList, List<INTERNET_ORDER_ADDRESS> addressList) {
			XmlDocument xmlDoc = new XmlDocument();
			// Every item becomes a child of the root XML node, tagged EMPLOYEE, DP or ADDR
			// according to its list. Each list must be non-null, because Count is read before the
			// loop.
			XmlNode xmlRow = Utils.AddNode(xmlDoc, "XML");

			if(employeeList.Count > 0) {
				foreach(INTERNET_ORDER_EMPLOYEE item in employeeList) {
					item.ToXml(Utils.AddNode(xmlRow, "EMPLOYEE"));
				}
			}

			if(dpList.Count > 0) {
				foreach(INTERNET_ORDER_DP item in dpList) {
					item.ToXml(Utils.AddNode(xmlRow, "DP"));
				}
			}

			if(addressList.Count > 0) {
				foreach(INTERNET_ORDER_ADDRESS item in addressList) {
					item.ToXml(Utils.AddNode(xmlRow, "ADDR"));
				}
			}

			using(SqlConnection conn = new SqlConnection(dataService.ConnectionString)) {
				conn.Open();
				using(SqlCommand command = new SqlCommand("USP_INTERNET_ORDER_ENTITY_SAVE", conn)) {
					command.Parameters.Add("@XML_DATA", SqlDbType.NText).Value = xmlDoc.InnerXml;
					command.Parameters.Add("@ID_CONTRACTOR", SqlDbType.BigInt).Value = idContractor;
					command.CommandType = CommandType.StoredProcedure;
					command.ExecuteNonQuery();
				}
			}
		}
	}
}

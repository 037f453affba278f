/*
 * Loads and saves a contract together with its goods lines, and reads one contractor lookup row,
 * all through DataService_BL and stored procedures. Load builds the contract from the first table
 * of the returned DataSet and its goods from the second, using one SqlLoader per type created in
 * the constructor. Save serializes the contract and its goods into one XML document and passes it
 * as a single parameter.
 */
namespace ralraRex.Contracts.Server
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Xml;
	using ralraRex.Contracts.BusinessObjects;
	using ralraRex.MetaData.Client;
	using ralraRex.MetaData.Core;
	using ralraRex.MetaData.Server;
	using ralraRex.CommonEx.Base.BlUtils;

	/// <summary>
	/// CONTRACTS_WITH_GOODS_BL 
	/// </summary>
	public class CONTRACTS_WITH_GOODS_BL
	{
		#region ===================== Fields

		/// <summary>
		/// DataService_BL
		/// </summary>
		private DataService_BL bl;

		/// <summary>
		/// CONTRACTS_WITH_GOODS Loader
		/// </summary>
		private SqlLoader<CONTRACTS_WITH_GOODS> loader;

		/// <summary>
		/// CONTRACTS_GOODS Loader
		/// </summary>
		private SqlLoader<CONTRACTS_GOODS> itemsLoader;

		#endregion ===================== Fields

		#region ===================== Init

		/// <summary>
		/// Initialize new instance of CONTRACTS_WITH_GOODS_BL class
		/// </summary>
		public CONTRACTS_WITH_GOODS_BL()
		{
			bl = new DataService_BL();
			loader = new SqlLoader<CONTRACTS_WITH_GOODS>();
			itemsLoader = new SqlLoader<CONTRACTS_GOODS>();
		}

		#endregion ===================== Init

		#region ===================== Public Methods

		/// <summary>
		/// Load
		/// </summary>
		/// <param name="item">item</param>
		/// <param name="isCopy">isCopy</param>
		/// <returns>CONTRACTS_WITH_GOODS</returns>
		public CONTRACTS_WITH_GOODS Load(DataRowItem item, bool isCopy)
		{
			// Only the row's Guid is used; everything else on the DataRowItem is ignored.
			CONTRACTS_WITH_GOODS returnItem = this.Load(item.Guid, isCopy);

			return returnItem;
		}

		/// <summary>
		/// Load
		/// </summary>
		/// <param name="idContractsGlobal">Guid</param>
		/// <param name="isCopy">isCopy</param>
		/// <returns>CONTRACTS_WITH_GOODS</returns>
		public CONTRACTS_WITH_GOODS Load(Guid idContractsGlobal, bool isCopy = false)
		{
			CONTRACTS_WITH_GOODS returnItem = null;

			// isCopy is passed to the procedure as is; the C# code below handles the result the
			// same way either way.
			DataSet ds = bl.Execute(String.Format("EXEC USP_CONTRACTS_LOAD {0}, {1}",
				BlUtils.GuidToString(idContractsGlobal),
				BlUtils.Bool2String(isCopy)));

			if (ds.Tables.Count > 0)
			{
				var list = loader.GetList(ds.Tables[0]);
				// With no table or no rows the method returns null, so callers must check the
				// result; when several rows come back only the first is used.
				if (list.Count > 0)
				{
					returnItem = list[0];

					if (ds.Tables.Count > 1)
					{
						// Goods from the second table are appended to the contract's Goods list
						// rather than assigned to it.
						returnItem.Goods.AddRange(itemsLoader.GetList(ds.Tables[1]));
					}
				}
			}

			return returnItem;
		}



		/// <summary>
		/// Save
		/// </summary>
		/// <param name="item">CONTRACTS_WITH_GOODS</param>
		public void Save(CONTRACTS_WITH_GOODS item)
		{
			XmlDocument xsave = new XmlDocument();
			XmlNode mainNode = xsave.AddNode("XML");

			// Contract fields go into a CONTRACTS element under the XML root, and each goods line
			// becomes a GOODS child of that element, giving an XML/CONTRACTS/GOODS nesting.
			XmlNode contractsNode = mainNode.AddNode("CONTRACTS");
			item.ToXml(contractsNode);

			foreach (CONTRACTS_GOODS items in item.Goods)
			{
				XmlNode itemsNode = contractsNode.AddNode("GOODS");
				items.ToXml(itemsNode);
			}

			using (SqlConnection conn = new SqlConnection(bl.ConnectionString))
			{
				SqlCommandEx cmd = new SqlCommandEx("USP_CONTRACTS_SAVE", conn);
				cmd.CommandType = CommandType.StoredProcedure;
				// The document travels as NText in @XMLDATA, and no other parameter is passed.
				cmd.Parameters.Add(new SqlParameter("@XMLDATA", SqlDbType.NText)).Value = xsave.InnerXml;
				conn.Open();
				cmd.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Получить информацию, что:
		/// - из таблицы CONTRACTOR выбрана запись из группы, где LVL_BIT = 2. ST-1708
		/// </summary>
		/// <returns></returns>
		public DataRowItem GetContractorCompareWithWinnerContract()
		{
			const string exec_XXXX = "EXEC DBO.USP_CONTRACTOR_COMPARE_WITH_WINNER_CONTRACT";

			DataService_BL bl2 = new DataService_BL();

			DataSet ds = bl2.Execute(exec_XXXX);

			// A null DataSet, a missing table or an empty table returns an empty DataRowItem
			// rather than null, so callers get an object either way.
			if (ds == null || ds.Tables.Count < 1 || ds.Tables[0].Rows.Count < 1)
			{
				return new DataRowItem();
			}

			DataRow dr = ds.Tables[0].Rows[0];

			// Only the first row is read; its columns ID, GUID, CODE and TEXT map in that order to
			// the DataRowItem constructor.
			return new DataRowItem(
				dr.GetLong("ID"),
				dr.GetGuid("GUID"),
				dr.GetString("CODE"),
				dr.GetString("TEXT")
				);
		}
		#endregion ===================== Public Methods
	}
}

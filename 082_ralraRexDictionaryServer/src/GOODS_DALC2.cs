/*
 * Gives the goods directory its server-side database access. Goods are loaded and listed through a
 * SqlLoader over the MV_GOODS view. Saving, deleting, importing, analog lookup and barcode search
 * go through stored procedures, each call opening its own SqlConnection from dataService's
 * connection string. Saves serialize the goods object into an XML document, send it as NText, and
 * read the assigned id back from an input-output @itemId parameter. Each constructor reads one
 * system option and keeps it in a readonly field, and GetLots uses it later to choose where a
 * lot's marking barcode comes from.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Xml;
using Dapper;
using ralraRex.Common;
using ralraRex.Common.ConfigSystem;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.Dictionary.Server
{
	public class GOODS_DALC2 : DALCBase
	{
		/// <summary>
		/// Template for GetGtinsByGoodsIds, where {0} receives the comma-joined ids. The
		/// Item1/Item2 aliases let Dapper build each row into a Tuple&lt;long, string&gt;. Goods
		/// whose GTIN is null, empty or only spaces are filtered out and do not appear in the
		/// result.
		/// </summary>
		private const string getGtinsByGoodsIdsQuery = @"
            select Item1 = ID_GOODS
	            ,Item2 = GTIN 
            from dbo.GOODS 
            where (GTIN is not null and LEN(RTRIM(LTRIM(GTIN))) > 0)
              and ID_GOODS in ({0})";

		/// <summary>
		/// Set once in the constructor and never changed afterwards. It is true only when the
		/// database function returns a non-null true.
		/// </summary>
		private readonly bool _kizInterfirmMovingBarcodeFromScanner;
		private DataService_BL dataService;
		private SqlLoader<GOODS> loader;

		/// <summary>
		/// dataService must be assigned before loader and before the option query, because both
		/// read its connection string.
		/// </summary>
		public GOODS_DALC2()
			: base(typeof(GOODS), "GOODS", "MV_GOODS")
		{
			mapper = new LowerMapper();
			dataService = new DataService_BL();
			loader = new SqlLoader<GOODS>("MV_GOODS", dataService);
			_kizInterfirmMovingBarcodeFromScanner = GetKizInterfirmMovingBarcodeFromScannerSysOption();
		}

		/// <summary>
		/// Same sequence as the default constructor, but every query of this instance runs against
		/// the given connection string.
		/// </summary>
		public GOODS_DALC2(string connectionString)
			: base(typeof(GOODS), "GOODS", "MV_GOODS")
		{
			mapper = new LowerMapper();
			dataService = new DataService_BL(connectionString);
			loader = new SqlLoader<GOODS>("MV_GOODS", dataService);
			_kizInterfirmMovingBarcodeFromScanner = GetKizInterfirmMovingBarcodeFromScannerSysOption();
		}

		public GOODS Load(long itemId)
		{
			// LoadById returns an untyped object, so the cast assumes the loader was built for
			// GOODS.
			return (GOODS)loader.LoadById(itemId);
		}

		/// <summary>
		/// Hides the base List with a typed version that queries MV_GOODS through the loader.
		/// </summary>
		public new IList<GOODS> List(string filter)
		{
			return loader.GetList(filter);
		}

		/// <summary>
		/// The deleting flag is passed straight to USP_GOODS_DEL as a bit, and that procedure
		/// decides what the flag does.
		/// </summary>
		public void Delete(long id_goods, bool deleting)
		{
			using (var connection = new SqlConnection(dataService.ConnectionString))
			{
				connection.Open();
				using (var command = new SqlCommand("USP_GOODS_DEL", connection))
				{
					DalcUtils.AddParameterIn(command, "@itemId", SqlDbType.BigInt, id_goods);
					DalcUtils.AddParameterIn(command, "@deleting", SqlDbType.Bit, deleting);
					command.CommandType = CommandType.StoredProcedure;
					command.ExecuteNonQuery();
				}
			}
		}

		public long Save(int userId, GOODS item)
		{
			var doc = new XmlDocument();
			var xml = DalcUtils.AddNode(doc, doc, "xml");
			item.ToXml(doc, xml, false);

			using (var connection = new SqlConnection(dataService.ConnectionString))
			{
				connection.Open();
				using (var command = new SqlCommandEx("USP_GOODS_SAVE", connection))
				{
					command.AddParameterIO("@itemId", SqlDbType.BigInt, 8, item.ID_GOODS);
					command.AddParameterIn("@userID", SqlDbType.BigInt, userId);
					command.AddParameterIn("@xmlData", SqlDbType.NText, doc.InnerXml);
					command.CommandType = CommandType.StoredProcedure;
					command.ExecuteNonQuery();

					var id = (long)command.Parameters["@itemId"].Value;
					return id;
				}
			}
		}

		/// <summary>
		/// Сохраняет новый товар только в полках СПРАВОЧНИК/ТОВАРЫ.
		/// Во всех остальных полках будет созданна пустая запись (если таблицы там существуют).
		/// </summary>		
		public long SaveSelfOnly(GOODS item)
		{
			return SaveOnly(item, "MANUAL");
		}

		/// <summary>
		/// Unlike Save, this nests the item in a &lt;goods&gt; element and takes the user from
		/// SecurityContextEx. It also tags the call with a source string: "MANUAL" from
		/// SaveSelfOnly, "DISTR" from UpdateImported.
		/// </summary>
		private long SaveOnly(GOODS item, string source)
		{
			var doc = new XmlDocument();
			var xml = DalcUtils.AddNode(doc, doc, "xml");
			var xmlGoods = DalcUtils.AddNode(doc, xml, "goods");
			item.ToXml(doc, xmlGoods);

			using (var connection = new SqlConnection(dataService.ConnectionString))
			{
				connection.Open();
				using (var command = new SqlCommandEx("USP_GOODS_ONLY_SAVE", connection))
				{
					command.AddParameterIO("@itemId", SqlDbType.BigInt, 8, item.ID_GOODS);
					command.AddParameterIn("@userID", SqlDbType.BigInt, SecurityContextEx.ID_USER);
					command.AddParameterIn("@xmlData", SqlDbType.NText, doc.InnerXml);
					command.AddParameterIn("@source", SqlDbType.VarChar, source);
					command.CommandType = CommandType.StoredProcedure;
					command.ExecuteNonQuery();

					var id = (long)command.Parameters["@itemId"].Value;
					return id;
				}
			}
		}

		public void UpdateImported(GOODS g)
		{
			// The id returned by SaveOnly is discarded here.
			SaveOnly(g, "DISTR");
		}

		/// <summary>
		/// Takes XML the caller has already built. Parameters are bound by name, so their order
		/// here differs harmlessly from the other Save overload.
		/// </summary>
		public long Save(long userId, long itemId, string xmlData)
		{
			using (var connection = new SqlConnection(dataService.ConnectionString))
			{
				connection.Open();
				using (var command = new SqlCommandEx("USP_GOODS_SAVE", connection))
				{
					command.AddParameterIn("@userId", SqlDbType.BigInt, userId);
					command.AddParameterIO("@itemId", SqlDbType.BigInt, 8, itemId);
					command.AddParameterIn("@xmlData", SqlDbType.NText, xmlData);
					command.CommandType = CommandType.StoredProcedure;
					command.ExecuteNonQuery();
					itemId = (long)command.Parameters["@itemId"].Value;
					return itemId;
				}
			}
		}

		/// <summary>
		/// Fill adds one DataTable for each result set GOODS_IMPORT returns, in the order the
		/// procedure returns them.
		/// </summary>
		public DataSet Import(string xmlData)
		{
			using (var connection = new SqlConnection(dataService.ConnectionString))
			{
				connection.Open();
				using (var command = new SqlCommandEx("GOODS_IMPORT", connection))
				{
					command.AddParameterIn("@xmlData", SqlDbType.NText, xmlData);
					command.CommandType = CommandType.StoredProcedure;

					var resDs = new DataSet();
					using (var da = new SqlDataAdapter(command.SqlCommand))
					{
						da.Fill(resDs);
						return resDs;
					}
				}
			}
		}

		/// <summary>
		/// Runs GOODS_IMPORT_PREPARE with no parameters and returns every result set it produces.
		/// </summary>
		public DataSet PrepareImport()
		{
			using (var connection = new SqlConnection(dataService.ConnectionString))
			{
				connection.Open();
				var command = new SqlCommandEx("GOODS_IMPORT_PREPARE", connection);
				command.CommandType = CommandType.StoredProcedure;
				var resDs = new DataSet();
				var da = new SqlDataAdapter(command.SqlCommand);
				da.Fill(resDs);
				return resDs;
			}
		}

		public long[] GetAnalogsByInternationalName(long idGoods)
		{
			using (var connection = new SqlConnection(dataService.ConnectionString))
			{
				connection.Open();
				using (var command = new SqlCommand("USP_GOODS_MNN_ANALOGS", connection))
				{
					DalcUtils.AddParameterIn(command, "@id_goods", SqlDbType.BigInt, idGoods);
					command.CommandType = CommandType.StoredProcedure;
					return LoadAnalogs(command.ExecuteReader());
				}
			}
		}

		/// <summary>
		/// This uses dataService's connection string, so an instance built with an explicit
		/// connection string queries that database here.
		/// </summary>
		public long[] GetAnalogsByAtsClassifier(long idGoods)
		{
			using (var connection = new SqlConnection(dataService.ConnectionString))
			{
				connection.Open();
				using (var command = new SqlCommand("USP_GOODS_ATS_ANALOGS", connection))
				{
					DalcUtils.AddParameterIn(command, "@id_goods", SqlDbType.BigInt, idGoods);
					command.CommandType = CommandType.StoredProcedure;
					return LoadAnalogs(command.ExecuteReader());
				}
			}
		}

		/// <summary>
		/// Reads the first column of each row as Int64, then closes the reader before the caller's
		/// using blocks dispose the command. A procedure that returns no rows gives an empty array.
		/// </summary>
		private long[] LoadAnalogs(SqlDataReader reader)
		{
			var analogs = new ArrayList();
			while (reader.Read())
			{
				analogs.Add(reader.GetInt64(0));
			}
			reader.Close();
			// ToArray(typeof(long)) turns the boxed values into a long[], which makes the cast
			// valid.
			return (long[])analogs.ToArray(typeof(long));
		}

		public int IsNameOfGoodsReadOnly(Guid ID_GOODS_GLOBAL)
		{
			var query = "SELECT [dbo].[FN_IS_NAME_OF_GOODS_READONLY](@ID_GOODS_GLOBAL)";
			using (var connection = new SqlConnection(dataService.ConnectionString))
			{
				connection.Open();
				using (var command = new SqlCommand(query, connection)
				{
					CommandType = CommandType.Text
				})
				{
					command.Parameters.Add(new SqlParameter("@ID_GOODS_GLOBAL", SqlDbType.UniqueIdentifier)).Value = ID_GOODS_GLOBAL;
					// The cast requires the scalar function to return a non-null int.
					return (int)command.ExecuteScalar();
				}
			}
		}

		public List<LOCKS_FOR_EDIT_NAME_OF_GOODS> GetLocksForEditNameOfGoods(Guid ID_GOODS_GLOBAL)
		{
			List<LOCKS_FOR_EDIT_NAME_OF_GOODS> locks;
			using (var connection = new SqlConnection(dataService.ConnectionString))
			{
				var result = connection.Query<LOCKS_FOR_EDIT_NAME_OF_GOODS>(
					"USP_GET_LOCKS_FOR_EDIT_NAME_OF_GOODS",
					new { ID_GOODS_GLOBAL },
					commandType: CommandType.StoredProcedure);
				locks = result.ToList();
			}

			return locks;
		}

		public List<Tuple<long, string>> GetGtinsByGoodsIds(List<long> goodsIds)
		{
			using (var connection = new SqlConnection(dataService.ConnectionString))
			{
				// For ids [5, 12] this gives "5,12", so the query becomes "ID_GOODS in (5,12)".
				// Because the values are longs, only digits and commas go into the SQL.
				var idsStr = string.Join(",", goodsIds);
				var query = string.Format(getGtinsByGoodsIdsQuery, idsStr);
				var result = connection.Query<Tuple<long, string>>(query).ToList();
				return result;
			}
		}

		public string FindGoodsByBarcode(long idContractor, long idStore, string text, out List<DataRowItem> goods, out List<DataRowItem> lots, out List<DataRowItem> services, bool excludeGoodsNotForSale, bool noCheckLotRemains, string kiz)
		{
			// Passes null for store type, document and table, so those optional parameters are
			// left off the procedure call.
			return FindGoodsByBarcode(idContractor, idStore, text, out goods, out lots, out services, excludeGoodsNotForSale, noCheckLotRemains, null, null, null, kiz);
		}

		public string FindGoodsByBarcode(long idContractor, long idStore, string text, out List<DataRowItem> goods, out List<DataRowItem> lots, out List<DataRowItem> services, bool excludeGoodsNotForSale, bool noCheckLotRemains, Guid? id_store_type_global, Guid? id_document, long? idTable, string kiz)
		{
			// Holds the procedure's @found_from output, which is returned once the lists have been
			// filled.
			string found_from;
			using (var ds = new DataSet())
			{
				using (var connection = new SqlConnection(dataService.ConnectionString))
				{
					using (var command = new SqlCommandEx("USP_GET_STOCK_GOODS_BY_BARCODE", connection))
					{
						command.CommandType = CommandType.StoredProcedure;
						command.Parameters.Add(new SqlParameter("@barcode", SqlDbType.VarChar)).Value = text;
						// A zero id means "not given" and is sent as NULL.
						object id_store = DBNull.Value;
						if (idStore != 0)
							id_store = idStore;
						object id_contractor = DBNull.Value;
						if (idContractor != 0)
							id_contractor = idContractor;

						command.Parameters.Add(new SqlParameter("@id_store", SqlDbType.BigInt)).Value = id_store;
						command.Parameters.Add(new SqlParameter("@id_contractor", SqlDbType.BigInt)).Value = id_contractor;
						command.Parameters.Add(new SqlParameter("@excludeGoodsNotForSale", SqlDbType.Bit)).Value = excludeGoodsNotForSale;
						command.Parameters.Add(new SqlParameter("@no_check_lot_remains", SqlDbType.Bit)).Value = noCheckLotRemains;

						// The three optional filters are added to the command only when they have
						// a value.
						if (id_store_type_global.HasValue)
						{
							command.Parameters.Add(new SqlParameter("@id_store_type_global", SqlDbType.UniqueIdentifier)).Value = id_store_type_global;
						}

						if (id_document.HasValue)
						{
							command.Parameters.Add(new SqlParameter("@id_document", SqlDbType.UniqueIdentifier)).Value = id_document;
						}

						if (idTable.HasValue)
						{
							command.Parameters.Add(new SqlParameter("@ID_TABLE", SqlDbType.BigInt)).Value = idTable;
						}

						// Из какой молекулы мы нашли этот толчар
						var foundFrom = new SqlParameter("@found_from", SqlDbType.VarChar, 40);
						foundFrom.Direction = ParameterDirection.Output;
						command.Parameters.Add(foundFrom);

						using (var da = new SqlDataAdapter(command.SqlCommand))
						{
							da.Fill(ds);
							// Output parameters are set only after the result sets have been read,
							// so this has to come after Fill.
							found_from = foundFrom.Value.ToString();
						}
					}
				}

				// This local loader shadows the GOODS loader field. The procedure must return at
				// least three tables: goods, lots, then services.
				var loader = new SqlLoader<DataRowItem>(dataService);
				goods = loader.GetList(ds.Tables[0]);
				lots = GetLots(ds.Tables[1], kiz);
				services = loader.GetList(ds.Tables[2]);
			}

			return found_from;
		}

		/// <summary>
		/// First records which columns the lot table actually has, then reads only those columns
		/// for each row, so a result missing some columns does not throw. Every row becomes a
		/// DataRowItemKiz, but Kiz is filled only when ID_KIZ_GLOBAL is present and not Guid.Empty.
		/// </summary>
		private List<DataRowItem> GetLots(DataTable dt, string kiz)
		{
			var rowItems = new List<DataRowItem>();

			var hasID = false;
			var hasGUID = false;
			var hasCODE = false;
			var hasTEXT = false;
			var hasID_KIZ_GLOBAL = false;
			var hasID_KIZ_LOT_INPUT = false;
			var hasID_KIZ_PARENT = false;
			var hasID_KIZ_PALLET = false;
			var hasBARCODE = false;
			var hasGTIN_SGTIN = false;
			var hasNUMERATOR = false;
			var hasDENOMINATOR = false;
			var hasQUANTITY = false;
			var hasREMAIN = false;
			var hasIS_READY = false;
			var hasIS_SSCC = false;
			var hasSTATE = false;

			// Column names are compared exactly, including case.
			foreach (DataColumn column in dt.Columns)
			{
				if (column.ColumnName == "ID")
				{
					hasID = true;
				}

				if (column.ColumnName == "GUID")
				{
					hasGUID = true;
				}

				if (column.ColumnName == "CODE")
				{
					hasCODE = true;
				}

				if (column.ColumnName == "TEXT")
				{
					hasTEXT = true;
				}

				if (column.ColumnName == "ID_KIZ_GLOBAL")
				{
					hasID_KIZ_GLOBAL = true;
				}

				if (column.ColumnName == "ID_KIZ_LOT_INPUT")
				{
					hasID_KIZ_LOT_INPUT = true;
				}

				if (column.ColumnName == "ID_KIZ_PARENT")
				{
					hasID_KIZ_PARENT = true;
				}

				if (column.ColumnName == "ID_KIZ_PALLET")
				{
					hasID_KIZ_PALLET = true;
				}

				if (column.ColumnName == "BARCODE")
				{
					hasBARCODE = true;
				}

				if (column.ColumnName == "GTIN_SGTIN")
				{
					hasGTIN_SGTIN = true;
				}

				if (column.ColumnName == "NUMERATOR")
				{
					hasNUMERATOR = true;
				}

				if (column.ColumnName == "DENOMINATOR")
				{
					hasDENOMINATOR = true;
				}

				if (column.ColumnName == "QUANTITY")
				{
					hasQUANTITY = true;
				}

				if (column.ColumnName == "REMAIN")
				{
					hasREMAIN = true;
				}

				if (column.ColumnName == "IS_READY")
				{
					hasIS_READY = true;
				}

				if (column.ColumnName == "IS_SSCC")
				{
					hasIS_SSCC = true;
				}

				if (column.ColumnName == "STATE")
				{
					hasSTATE = true;
				}
			}

			foreach (DataRow dr in dt.Rows)
			{
				var rowItem = new DataRowItemKiz();

				if (hasID)
				{
					rowItem.Id = Utils.GetInt(dr["ID"]);
				}

				if (hasGUID)
				{
					rowItem.Guid = Utils.GetGuid(dr["GUID"]);
				}

				if (hasCODE)
				{
					rowItem.Code = Utils.GetString(dr["CODE"]);
				}

				if (hasTEXT)
				{
					rowItem.Text = Utils.GetString(dr["TEXT"]);
				}

				// If the column is missing, the value is Guid.Empty, and the row then keeps only
				// its basic fields.
				var idKizGlobal = hasID_KIZ_GLOBAL ? Utils.GetGuid(dr["ID_KIZ_GLOBAL"]) : Guid.Empty;
				if (idKizGlobal != Guid.Empty)
				{
					// ID_LOT_GLOBAL copies rowItem.Guid, so the GUID column has to be read before
					// this block.
					rowItem.Kiz = new KizLot
					{
						ID_KIZ_GLOBAL = idKizGlobal,
						ID_LOT_GLOBAL = rowItem.Guid
					};

					if (hasID_KIZ_LOT_INPUT)
					{
						rowItem.Kiz.ID_KIZ_LOT_INPUT = Utils.GetGuid(dr["ID_KIZ_LOT_INPUT"]);
					}

					if (hasID_KIZ_PARENT)
					{
						rowItem.Kiz.ID_KIZ_PARENT = Utils.GetGuid(dr["ID_KIZ_PARENT"]);
					}

					if (hasID_KIZ_PALLET)
					{
						// DBNull is turned into a null Guid? here instead of being passed through
						// GetGuid.
						rowItem.Kiz.ID_KIZ_PALLET = dr["ID_KIZ_PALLET"] == null || dr["ID_KIZ_PALLET"] == DBNull.Value
							? default(Guid?)
							: Utils.GetGuid(dr["ID_KIZ_PALLET"]);
					}

					if (hasBARCODE)
					{
						// When the option is on, the scanned kiz argument replaces the row's
						// BARCODE value, even if that argument is null.
						rowItem.Kiz.BARCODE = _kizInterfirmMovingBarcodeFromScanner
												  ? kiz
												  : Utils.GetString(dr["BARCODE"]);
					}

					if (hasGTIN_SGTIN)
					{
						rowItem.Kiz.GTIN_SGTIN = Utils.GetString(dr["GTIN_SGTIN"]);
					}

					if (hasNUMERATOR)
					{
						rowItem.Kiz.NUMERATOR = Utils.GetInt(dr["NUMERATOR"]);
					}

					if (hasDENOMINATOR)
					{
						rowItem.Kiz.DENOMINATOR = Utils.GetInt(dr["DENOMINATOR"]);
					}

					if (hasQUANTITY)
					{
						rowItem.Kiz.QUANTITY = Utils.GetDecimal(dr["QUANTITY"]);
					}

					if (hasREMAIN)
					{
						rowItem.Kiz.REMAIN = Utils.GetDecimal(dr["REMAIN"]);
					}

					if (hasIS_READY)
					{
						rowItem.Kiz.IS_READY = Utils.GetBool(dr["IS_READY"]);
					}

					if (hasIS_SSCC)
					{
						rowItem.Kiz.IS_SSCC = Utils.GetBool(dr["IS_SSCC"]);
					}

					if (hasSTATE)
					{
						rowItem.Kiz.STATE = Utils.GetString(dr["STATE"]);
					}
				}

				rowItems.Add(rowItem);
			}
			return rowItems;
		}

		/// <summary>
		/// Assigns the function's result to an input-output bit parameter and reads it back after
		/// execution. The result is true only when the returned value is neither null nor DBNull
		/// and is true.
		/// </summary>
		private bool GetKizInterfirmMovingBarcodeFromScannerSysOption()
		{
			using (var connection = new SqlConnection(dataService.ConnectionString))
			{
				using (var command = new SqlCommand(string.Empty, connection))
				{
					command.CommandText = "SET @KIZ_INTERFIRM_MOVING_BARCODE_FROM_SCANNER = DBO.FN_SO_KIZ_INTERFIRM_MOVING_BARCODE_FROM_SCANNER()";
					var kizInterfirmMovingBarcodeFromScanner = command.Parameters.Add("@KIZ_INTERFIRM_MOVING_BARCODE_FROM_SCANNER", SqlDbType.Bit);
					kizInterfirmMovingBarcodeFromScanner.Direction = ParameterDirection.InputOutput;
					kizInterfirmMovingBarcodeFromScanner.Value = DBNull.Value;
					connection.Open();
					command.CommandType = CommandType.Text;
					command.CommandTimeout = Int32.MaxValue;
					command.ExecuteNonQuery();
					return kizInterfirmMovingBarcodeFromScanner.Value != null && kizInterfirmMovingBarcodeFromScanner.Value != DBNull.Value && (bool)kizInterfirmMovingBarcodeFromScanner.Value;
				}
			}
		}
	}
}

/*
 * Runs the server side of supply contracts over SQL Server, mostly through stored procedures.
 * Public methods build their parameters in lambdas and hand them to three private runners: one
 * fills a DataSet, one executes without results, and one reads a single bit output parameter.
 * Output parameters are created before the runner is called and read after it returns, so their
 * values survive the disposal of the command. Each call opens and disposes its own connection, and
 * the class holds no state beyond the shared DataService_BL that supplies the connection string.
 */
namespace ralraRex.Contracts.Server
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.SqlClient;
	using ralraRex.Contracts.BusinessObjects;
	using ralraRex.Contracts.Client;
	using ralraRex.MetaData.Server;

	/// <summary>
	/// CONTRACTS_BL: договоры поставки (загрузка с товарами, сведения, проверки, пролонгация)
	/// </summary>
	public class CONTRACTS_BL
	{
		#region ===================== Fields

		/// <summary>
		/// DataService_BL
		/// </summary>
		private readonly DataService_BL bl = new DataService_BL();

		#endregion ===================== Fields

		#region ===================== Public Methods

		/// <summary>
		/// Договор с товарами; пустой идентификатор - договора нет (null)
		/// </summary>
		public CONTRACTS_WITH_GOODS LoadWithGoods(Guid idContractsGlobal)
		{
			// An empty id short-circuits to null, so no load is attempted for an unsaved contract.
			if (idContractsGlobal == Guid.Empty)
				return null;

			CONTRACTS_WITH_GOODS contract = new CONTRACTS_WITH_GOODS_BL().Load(idContractsGlobal);
			// Validators look goods lines up by their Guid, so the lookup is built once here.
			if (contract != null)
				contract.MakeGoodsDict();

			return contract;
		}

		/// <summary>
		/// Полные сведения о договоре: заголовок, документы, товары
		/// </summary>
		public CONTRACTS_COMPLETE_INFO LoadContractsCompleteInfo(Guid idContractsGlobal)
		{
			// The procedure may return up to three result sets: header, documents, goods.
			DataSet ds = ExecuteDataSet("USP_CONTRACTS_COMPLETE_INFO", cmd =>
				cmd.Parameters.AddWithValue("@ID_CONTRACTS_GLOBAL", idContractsGlobal));

			// With no header row there is no contract, so the later result sets are ignored.
			if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
				return null;

			// Only the first header row is used, even if the procedure returns more.
			CONTRACTS_COMPLETE_INFO info = new SqlLoader<CONTRACTS_COMPLETE_INFO>().GetList(ds.Tables[0])[0];
			// The document and goods sets are optional; a missing set leaves its list as the
			// loader created it.
			if (ds.Tables.Count > 1)
				info.DOCS.AddRange(new SqlLoader<CONTRACTS_DOCUMENTS_COMPLETE_INFO>().GetList(ds.Tables[1]));
			if (ds.Tables.Count > 2)
				info.GOODS.AddRange(new SqlLoader<CONTRACTS_GOODS_COMLETE_INFO>().GetList(ds.Tables[2]));

			return info;
		}

		/// <summary>
		/// Договор можно удалить, только если по нему нет проведенных документов
		/// </summary>
		public bool CanDeleteContract(Guid idContractsGlobal)
		{
			return ExecuteBitOutput("USP_CONTRACTS_CAN_DELETE", "@CAN_DELETE",
				cmd => cmd.Parameters.AddWithValue("@ID_CONTRACTS_GLOBAL", idContractsGlobal));
		}

		/// <summary>
		/// Договор существует и не удален
		/// </summary>
		public bool isContractsNotDeleted(Guid idContractsGlobal)
		{
			using (SqlConnection conn = new SqlConnection(bl.ConnectionString))
			using (SqlCommand cmd = new SqlCommand(@"
SELECT COUNT(*)
FROM CONTRACTS
WHERE ID_CONTRACTS_GLOBAL = @ID_CONTRACTS_GLOBAL
	AND DATE_DELETED IS NULL", conn))
			{
				cmd.Parameters.AddWithValue("@ID_CONTRACTS_GLOBAL", idContractsGlobal);
				conn.Open();
				// COUNT(*) comes back as an int, so any matching undeleted row gives true.
				return Convert.ToInt32(cmd.ExecuteScalar()) > 0;
			}
		}

		/// <summary>
		/// Товар договора можно сменить (товар и цену), пока по строке не было движения
		/// </summary>
		public bool CanChangeGoods(Guid idContractsGoodsGlobal)
		{
			// A new line has no movement yet.
			if (idContractsGoodsGlobal == Guid.Empty)
				return true;

			// The procedure reports movement, so the answer is inverted: movement true means the
			// goods cannot be changed.
			return !ExecuteBitOutput("USP_CONTRACTS_GOODS_HAS_MOVEMENT", "@HAS_MOVEMENT",
				cmd => cmd.Parameters.AddWithValue("@ID_CONTRACTS_GOODS_GLOBAL", idContractsGoodsGlobal));
		}

		/// <summary>
		/// Удалить историю привязок ЕС к товару договора
		/// </summary>
		public void DeleteEsHistory(Guid idContractsGoodsGlobal)
		{
			ExecuteNonQuery("USP_CONTRACTS_GOODS_DELETE_ES_HISTORY",
				cmd => cmd.Parameters.AddWithValue("@ID_CONTRACTS_GOODS_GLOBAL", idContractsGoodsGlobal));
		}

		/// <summary>
		/// Пролонгировать договор: сервер создает новый договор и возвращает его идентификатор
		/// </summary>
		public void ProlongateContract(Guid idContractsGlobal, out Guid idNewContractsGlobal)
		{
			// Created outside the lambda so its Value can be read after ExecuteNonQuery has
			// disposed the command.
			SqlParameter pNew = new SqlParameter("@ID_CONTRACTS_GLOBAL_NEW", SqlDbType.UniqueIdentifier) { Direction = ParameterDirection.Output };

			ExecuteNonQuery("USP_CONTRACTS_PROLONGATE", cmd =>
			{
				cmd.Parameters.AddWithValue("@ID_CONTRACTS_GLOBAL", idContractsGlobal);
				cmd.Parameters.Add(pNew);
			});

			// A NULL output (DBNull) is not a Guid and becomes Guid.Empty, meaning no new
			// contract.
			idNewContractsGlobal = pNew.Value is Guid ? (Guid)pNew.Value : Guid.Empty;
		}

		/// <summary>
		/// Договор по умолчанию для параметров документа (Guid.Empty - нет)
		/// </summary>
		public Guid GetDefaultContract(ContractsBeforePluginShowCancelEventArgs args)
		{
			DataSet ds = ExecuteDataSet("USP_CONTRACTS_GET_DEFAULT", cmd => AddDocParameters(cmd, args));

			// The default contract is the first column of the first row; a NULL there also means
			// none.
			if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0 || ds.Tables[0].Rows[0][0] == DBNull.Value)
				return Guid.Empty;

			return (Guid)ds.Tables[0].Rows[0][0];
		}

		/// <summary>
		/// Проверить, подходит ли договор документу (и товару); null - подходит, иначе текст ошибки
		/// </summary>
		public string CheckDocContract(ContractsBeforePluginShowCancelEventArgs args, Guid idContractsGlobal, long idGoods)
		{
			// A string output parameter needs an explicit size, here 4000 characters.
			SqlParameter pMessage = new SqlParameter("@MESSAGE", SqlDbType.NVarChar, 4000) { Direction = ParameterDirection.Output };

			ExecuteNonQuery("USP_CONTRACTS_CHECK_DOC", cmd =>
			{
				AddDocParameters(cmd, args);
				cmd.Parameters.AddWithValue("@ID_CONTRACTS_GLOBAL", idContractsGlobal);
				cmd.Parameters.AddWithValue("@ID_GOODS_CHECK", idGoods);
				cmd.Parameters.Add(pMessage);
			});

			string message = pMessage.Value as string;
			// An empty message is turned into null, so callers test only for null to mean the
			// contract fits.
			return string.IsNullOrEmpty(message) ? null : message;
		}

		/// <summary>
		/// Действующие (не удаленные, срок не истек) договоры данного типа (SUPPLY, PURCHASE, ...)
		/// </summary>
		public List<CONTRACTS> GetActualContracts(string type)
		{
			using (SqlConnection conn = new SqlConnection(bl.ConnectionString))
			using (SqlCommand cmd = new SqlCommand(@"
SELECT C.*
FROM CONTRACTS C
WHERE C.TYPE = @TYPE
	AND C.DATE_DELETED IS NULL
	AND (C.END_DATE IS NULL OR C.END_DATE >= CAST(GETDATE() AS DATE))", conn))
			using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
			{
				// END_DATE is compared with today's date without time, so a contract ending today
				// is still returned.
				cmd.Parameters.AddWithValue("@TYPE", type);
				DataTable table = new DataTable();
				// The adapter opens and closes the connection itself, so no Open call is needed.
				adapter.Fill(table);
				return new SqlLoader<CONTRACTS>().GetList(table);
			}
		}

		#endregion ===================== Public Methods

		#region ===================== Private Methods

		/// <summary>
		/// Sends the document context shared by the default-contract lookup and the contract check.
		/// </summary>
		private static void AddDocParameters(SqlCommand cmd, ContractsBeforePluginShowCancelEventArgs args)
		{
			ContractsDocumentTypeDescription documentType = new ContractsDocumentTypeDescription(args.DocumentType);

			cmd.Parameters.AddWithValue("@ID_SUPPLIER", args.IdSupplier);
			cmd.Parameters.AddWithValue("@ID_PAYER", args.IdPayer);
			cmd.Parameters.AddWithValue("@ID_CONSIGNEE", args.IdConsignee);
			cmd.Parameters.AddWithValue("@ID_STORE", args.IdStore);
			// DateTime.MinValue stands for an unset date and is sent as SQL NULL.
			cmd.Parameters.AddWithValue("@DOC_DATE", args.DocDate == DateTime.MinValue ? (object)DBNull.Value : args.DocDate);
			// A null code or lot number is replaced by DBNull, since a parameter whose value is
			// null carries no value.
			cmd.Parameters.AddWithValue("@DOC_TYPE", (object)documentType.DocumentTypeCode ?? DBNull.Value);
			cmd.Parameters.AddWithValue("@ID_GOODS", args.IdGoods);
			cmd.Parameters.AddWithValue("@RESTRICT_LOT_NUM", (object)args.RestrictLotNum ?? DBNull.Value);
		}

		/// <summary>
		/// The adapter's Fill opens and closes the connection, unlike ExecuteNonQuery below.
		/// </summary>
		private DataSet ExecuteDataSet(string procedure, Action<SqlCommand> addParameters)
		{
			using (SqlConnection conn = new SqlConnection(bl.ConnectionString))
			using (SqlCommand cmd = new SqlCommand(procedure, conn) { CommandType = CommandType.StoredProcedure })
			using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
			{
				addParameters(cmd);
				DataSet ds = new DataSet();
				adapter.Fill(ds);
				return ds;
			}
		}

		private void ExecuteNonQuery(string procedure, Action<SqlCommand> addParameters)
		{
			using (SqlConnection conn = new SqlConnection(bl.ConnectionString))
			using (SqlCommand cmd = new SqlCommand(procedure, conn) { CommandType = CommandType.StoredProcedure })
			{
				addParameters(cmd);
				// The command needs an open connection here, because no adapter opens it.
				conn.Open();
				cmd.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Wraps the caller's parameters and adds one bit output parameter named outputName.
		/// </summary>
		private bool ExecuteBitOutput(string procedure, string outputName, Action<SqlCommand> addParameters)
		{
			SqlParameter pResult = new SqlParameter(outputName, SqlDbType.Bit) { Direction = ParameterDirection.Output };

			ExecuteNonQuery(procedure, cmd =>
			{
				addParameters(cmd);
				cmd.Parameters.Add(pResult);
			});

			// A NULL output reads as false; for example, a procedure that never sets @CAN_DELETE
			// blocks deletion.
			return pResult.Value is bool && (bool)pResult.Value;
		}

		#endregion ===================== Private Methods
	}
}

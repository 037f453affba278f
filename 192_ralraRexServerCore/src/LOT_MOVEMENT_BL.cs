/*
 * Business logic for lot movements. It exposes LOT_MOVEMENT_DALC as its main data-access object,
 * runs a database consistency check and returns the findings as text, and loads a document's lot
 * movements as a DataSet by numeric or Guid document id. Each database method opens its own
 * connection from DataService_BL's connection string and calls a stored procedure.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using ralraRex.BusinessObjects.Documents;
using ralraRex.Common;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.Server.Core
{
	/// <summary>
	/// Движения партии
	/// </summary>
	[DisplayNameEx("Движение партии")]
	[BLCategory("Системные")]
	public class LOT_MOVEMENT_BL : BusinessLogicBase
	{
		private LOT_MOVEMENT_DALC dalc = new LOT_MOVEMENT_DALC();

		/// <summary>
		/// The movements of the documents' items, which the documents' business logic lists and
		/// deletes through it (DocumentBusinessLogicBase).
		/// </summary>
		public override DALCBase mainDALC
		{
			get { return dalc; }
		}

		/// <summary>
		/// isRepair selects the procedure option REPAIR, otherwise SHOW. The procedure runs once
		/// through ExecuteNonQuery and again when the adapter fills the DataSet from the same
		/// command. Only the result sets of that second run become the text.
		/// </summary>
		public string CheckStore(bool isRepair)
		{
			DataService_BL ds = new DataService_BL();
			string sResult;
			using (SqlConnection oConnection = new SqlConnection(ds.ConnectionString))
			{
				oConnection.Open();

				SqlCommandEx sqlCommand = new SqlCommandEx("UTL_CHECK_RALRAREX", oConnection);
				sqlCommand.AddParameterIn("@OPTION", SqlDbType.VarChar, isRepair ? "REPAIR" : "SHOW");
				sqlCommand.CommandType = CommandType.StoredProcedure;
				sqlCommand.ExecuteNonQuery();

				SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(sqlCommand.SqlCommand);
				DataSet dataSet = new DataSet();
				sqlDataAdapter.Fill(dataSet);
				var sb = new StringBuilder();
				foreach (DataTable table in dataSet.Tables)
				{
					if (table.Rows.Count != 0)
					{
						// Each row becomes one line with its column values joined by " | "; for
						// example, a row holding 12 and ABC gives "12 | ABC". When no table has
						// rows, the returned text has no lines.
						foreach (DataRow row in table.Rows)
						{
							int i = 0;
							foreach (DataColumn column in table.Columns)
							{
								if (i++ != 0)
								{
									sb.Append(" | ");
								}
								sb.Append(row[column]);
							}
							sb.Append(Environment.NewLine);
						}
					}
				}

				sResult = sb.ToString();
			}
			return sResult;
		}

		/// <summary>
		/// Calls USP_LOT_MOVEMENT_DOC with the table id and the numeric document id. The connection
		/// is never opened here; Fill opens and closes it itself. Each result set of the procedure
		/// becomes a table in the returned DataSet.
		/// </summary>
		public DataSet DocMovement(long tableId, long documentId)
		{
			DataService_BL ds = new DataService_BL();
			using (SqlConnection oConnection = new SqlConnection(ds.ConnectionString))
			{
				using (SqlCommandEx sqlCommand = new SqlCommandEx("USP_LOT_MOVEMENT_DOC", oConnection))
				{
					sqlCommand.AddParameterIn("@tableId", SqlDbType.BigInt, tableId);
					sqlCommand.AddParameterIn("@documentId", SqlDbType.BigInt, documentId);

					sqlCommand.CommandType = CommandType.StoredProcedure;
					SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(sqlCommand.SqlCommand);
					DataSet dataSet = new DataSet();
					sqlDataAdapter.Fill(dataSet);

					return dataSet;
				}
			}
		}

		/// <summary>
		/// Guid counterpart: it calls USP_LOT_MOVEMENT_DOC2 and passes the document id as a
		/// uniqueidentifier.
		/// </summary>
		public DataSet DocMovement(long tableId, Guid documentId)
		{
			DataService_BL ds = new DataService_BL();
			using (SqlConnection oConnection = new SqlConnection(ds.ConnectionString))
			{
				using (SqlCommandEx sqlCommand = new SqlCommandEx("USP_LOT_MOVEMENT_DOC2", oConnection))
				{
					sqlCommand.AddParameterIn("@tableId", SqlDbType.BigInt, tableId);
					sqlCommand.AddParameterIn("@documentId", SqlDbType.UniqueIdentifier, documentId);

					sqlCommand.CommandType = CommandType.StoredProcedure;
					SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(sqlCommand.SqlCommand);
					DataSet dataSet = new DataSet();
					sqlDataAdapter.Fill(dataSet);

					return dataSet;
				}
			}
		}
	}
}

/*
 * Data access for the LOT table: the constructor binds it to the LOT business type and table name,
 * and GetInternalBarcode produces an internal barcode through a stored procedure.
 */
using System.Data;
using System.Data.SqlClient;
using ralraRex.Common;
using ralraRex.MetaData.Core;

namespace ralraRex.Server.Core
{
	/// <summary>
	/// Партия LOT
	/// </summary>
	public class LOT_DALC : DALCBase
	{
		public LOT_DALC()
			: base(typeof(LOT), "LOT", "LOT")
		{
			mapper = new LowerMapper();
		}

		/// <summary>
		/// Sends the lot mnemocode and the three numeric ids as input parameters and reads the
		/// result from a 13-character output parameter. If the procedure leaves that parameter
		/// null, the as-cast returns null. The connection is closed in the finally block even when
		/// execution fails, and the using block disposes the command.
		/// </summary>
		public string GetInternalBarcode(string lotMnemocode, long idTableData, long idDocumentBase, long idDocumentItem)
		{
			using (SqlCommand command = (SqlCommand)DbProvider.GetCommand("USP_INTERNAL_BARCODE_GEN"))
			{
				DbProvider.OpenConnection(command.Connection);
				try
				{
					DalcUtils.AddParameterIn(command, "@lotMnemocode", SqlDbType.VarChar, lotMnemocode);
					DalcUtils.AddParameterIn(command, "@idTableData", SqlDbType.BigInt, idTableData);
					DalcUtils.AddParameterIn(command, "@idDocumentBase", SqlDbType.BigInt, idDocumentBase);
					DalcUtils.AddParameterIn(command, "@idDocumentItem", SqlDbType.BigInt, idDocumentItem);
					DalcUtils.AddParameterOut(command, "@internalBarcode", SqlDbType.VarChar, 13);

					command.CommandType = CommandType.StoredProcedure;
					command.ExecuteNonQuery();
					return command.Parameters["@internalBarcode"].Value as string;
				}
				finally
				{
					DbProvider.CloseConnection(command.Connection);
				}
			}
		}
	}
}

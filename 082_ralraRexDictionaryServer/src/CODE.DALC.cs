/*
 * Asks the USP_MNEMOCODE_SHORT procedure for a new code for a named dictionary, with the requested
 * length, and returns it as a string.
 */
using System;
using System.Data;
using ralraRex.Common;
using System.Data.SqlClient;

namespace ralraRex.Dictionary.Server
{
	public class CODE_DALC 
	{

		/// <summary>
		/// Получение нового кода справочника
		/// </summary>
		/// <param name="mnemocodeName">Имя справочника из таблицы MNEMOCODE </param>
		/// <param name="mnemocodeLen">Длина кода</param>
		/// <returns> Мнемокод</returns>
		public string GetNewCode(string mnemocodeName, int mnemocodeLen)
		{
			// Stays empty when the procedure leaves @mnemocode NULL, so callers get an empty
			// string, never null.
			string mnemocode = string.Empty;

			using (var connection = new SqlConnection(ConfigSystem.Configuration.ConnectionString))
			{
				connection.Open();
				var sqlCommand = new SqlCommand("dbo.USP_MNEMOCODE_SHORT", connection);
				// @mnemocode is sent in empty and read back after the procedure has run.
				DalcUtils.AddParameterIO(sqlCommand, "@mnemocode", SqlDbType.VarChar, 50, mnemocode);				
				DalcUtils.AddParameterIn(sqlCommand, "@obj_name", SqlDbType.VarChar, 50, mnemocodeName);
				DalcUtils.AddParameterIn(sqlCommand, "@len", SqlDbType.Int, mnemocodeLen);
				sqlCommand.CommandType = CommandType.StoredProcedure;
				sqlCommand.ExecuteNonQuery();
				if (sqlCommand.Parameters["@mnemocode"].Value != DBNull.Value)
				{
					mnemocode = (string)sqlCommand.Parameters["@mnemocode"].Value;
				}
			}

			return mnemocode;
		}
	}
}

/*
 * Checks that the local SQL Server database set in the app config can be reached, checks that the
 * configured cash register id exists in it, and loads the list of cash registers. The two-argument
 * TestLocalDb does the actual check and returns any error text through an out parameter. The
 * one-argument overload shows that text in an error box. The parameterless overload reads the
 * connection from AppConfigManager and, on failure, offers repeated polling through
 * FrmCheckLocalDB, ending the process with exit code -1 if polling does not succeed.
 */
using Dapper;
using ralraRex.ARMCommon.Config;
using ralraRex.ARMCommon.Log;
using ralraRex.ARMCasherNew.Forms;
using ralraRex.ARMUtils;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace ralraRex.ARMCasherNew
{
	/// <summary>
	/// Holds a cash register's display name and id; ToString turns a null name into an empty string
	/// wherever the object is shown as text.
	/// </summary>
	public class SimpleCashRegister
	{
		private string name;
		private long idCashRegister;

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public long IdCashRegister
		{
			get { return idCashRegister; }
			set { idCashRegister = value; }
		}

		public SimpleCashRegister()
		{

		}

		public SimpleCashRegister(string name, long idCashRegister)
		{
			this.name = name;
			this.idCashRegister = idCashRegister;
		}

		public override string ToString()
		{
			return name ?? string.Empty;
		}
	}

	public static class ConnectionTest
	{
		/// <summary>
		/// Returns true at once when the first check passes. Otherwise it returns false if the user
		/// declines polling, true only when the polling form closes with Yes, and ends the process
		/// in every other case.
		/// </summary>
		public static bool TestLocalDb()
		{
			var connection = AppConfigManager.LocalConnectionString;
			string errorText;

			var testResult = TestLocalDb(connection, out errorText);

			if (!testResult)
			{
				if (UtilsArm.ShowMessageQuestionYesNoCancel(
					string.Format("Ошибка доступа к локальной БД:\r\n{0}\r\nВозможно ошибка вызвана тем, что локальный сервер БД еще не запустился.\r\nЖелаете запустить автоматический опрос локального сервера БД?",
					errorText)) == DialogResult.Yes)
				{
					// Each pass opens a new polling form; only Retry followed by Yes loops again,
					// so the loop is left only through return true or Environment.Exit.
					while (true)
					{
						using (var frm = new FrmCheckLocalDB(connection))
						{
							var result = frm.ShowDialog();

							if (result == DialogResult.Yes)
								return true;
							if (result == DialogResult.Retry)
							{
								if (UtilsArm.ShowMessageQuestionYesNoCancel(
									"Желаете повторить попытку автоматического опроса еще раз?\r\nИначе обратитесь в техническую поддержку.")
									== DialogResult.Yes)
								{
									continue;
								}

								Environment.Exit(-1);
							}
							else
							{
								Environment.Exit(-1);
							}
						}
					}
				}
			}

			return testResult;
		}

		public static bool TestLocalDb(string connection)
		{
			string exceptionMessage;
			var result = TestLocalDb(connection, out exceptionMessage);

			// A null or empty connection string leaves the message null, so that failure returns
			// false without any error box.
			if (!string.IsNullOrEmpty(exceptionMessage))
				UtilsArm.ShowMessageErrorOK("Ошибка доступа к локальной БД\r\n" + exceptionMessage);

			return result;
		}

		/// <summary>
		/// A null or empty connection string gives false with a null message; otherwise a "SELECT
		/// 1" round trip decides the result, and any exception is logged and its message passed
		/// out.
		/// </summary>
		public static bool TestLocalDb(string connection, out string exceptionMessage)
		{
			exceptionMessage = null;

			if (string.IsNullOrEmpty(connection))
				return false;

			try
			{
				using (var conn = new SqlConnection(connection))
				{
					// Dapper opens the closed connection for the query itself, so no explicit Open
					// is needed here.
					conn.QueryFirst<int>("SELECT 1");
				}
			}
			catch (Exception ex)
			{
				ARMLogger.Error(ex.Message);
				ARMLogger.Error(ex.ToString());
				exceptionMessage = ex.Message;
				ARMLogger.ErrorException("Ошибка при проверке связи с локальной БД", ex);
				return false;
			}

			return true;
		}

		public static bool TestCashRegister()
		{
			var connection = AppConfigManager.LocalConnectionString;
			var cashRegister = AppConfigManager.IdCashRegister;


			// An unset connection string or a cash register id of 0 counts as failure and shows no
			// message.
			if (string.IsNullOrWhiteSpace(connection) || cashRegister == 0)
				return false;

			using (var connectionString = new SqlConnection(connection))
			{
				// QueryFirstOrDefault yields 0 when no row matches, so count is 1 if the id exists
				// and 0 if not; connection or query errors are not caught and reach the caller.
				var count = connectionString.QueryFirstOrDefault<int>("SELECT 1 FROM MV_CASH_REGISTER WHERE ID_CASH_REGISTER = @idCashRegister", new { idCashRegister = cashRegister });

				if (count == 0)
				{
					UtilsArm.ShowMessageErrorOK("ККМ заданный в конфиге не найден в базе.");
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Rows are kept only if not deleted and if their contractor equals the value of
		/// DBO.FN_CONST_CONTRACTOR_SELF(). Errors are logged and rethrown as a plain Exception
		/// carrying the original message but no inner exception.
		/// </summary>
		public static List<SimpleCashRegister> GetCashRegisterList(string connectionString)
		{
			var cashRegisterList = new List<SimpleCashRegister>();

			//Create the Connection object
			using (var connection = new SqlConnection(connectionString))
			{
				try
				{
					connection.Open();
				}
				catch (Exception error)
				{
					ARMLogger.Error(error.Message);
					ARMLogger.Error(error.ToString());
					throw new Exception(string.Format("Ошибка при подключении к базе данных. {0}", error.Message));
				}

				try
				{
					//Create the command and set its properties
					const string sql = "SELECT ID_CASH_REGISTER, NAME_CASH_REGISTER FROM MV_CASH_REGISTER WHERE DATE_DELETED IS NULL AND ID_CONTRACTOR = DBO.FN_CONST_CONTRACTOR_SELF()";
					using (var command = new SqlCommand(sql, connection))
					{
						try
						{
							using (SqlDataReader dataReader = command.ExecuteReader())
							{
								//Read the result one by one
								while (dataReader.Read())
								{
									// The (long) cast expects ID_CASH_REGISTER as bigint, and any
									// other type throws and is wrapped below; a DBNull name
									// becomes an empty string.
									cashRegisterList.Add(new SimpleCashRegister(dataReader["NAME_CASH_REGISTER"].ToString(), (long)dataReader["ID_CASH_REGISTER"]));
								}
								dataReader.Close();
							}
						}
						catch (Exception error)
						{
							ARMLogger.Error(error.Message);
							ARMLogger.Error(error.ToString());
							throw new Exception(string.Format("Ошибка при получении данных по ККМ. {0}", error.Message));
						}
					}
				}
				finally
				{
					// Runs even when reading throws, before the using block disposes the
					// connection.
					connection.Close();
				}
			}
			return cashRegisterList;
		}
	}
}

/*
 * Builds reusable T-SQL fragments as strings: a separator line, the header of a rerunnable
 * stored-procedure script, and a script that adds a unique GUID row-identity column to a table.
 * Nothing is executed here; callers join the results into larger scripts.
 */
using System.Collections.Generic;
using System.Text;

namespace ReplicationLib.SqlScript
{
	public class ScriptUtils
	{
		public static string Comment()
		{
			return "---------------------------------------------------------------------------------------------------";
		}

		/// <summary>
		/// Начало процедуры
		/// </summary>
		/// <param name="nameProc">имя процедуры</param>
		/// <param name="paramList">Список параметров</param>
		public static string ProcedureBeg(string nameProc, List<string> paramList)
		{
			StringBuilder sb = new StringBuilder();
			// The script creates a stub only when the procedure is missing and then always runs
			// ALTER, so it can be run again. GO is needed because ALTER PROCEDURE must start its
			// own batch. Parameters are written as given, one per line, so callers supply the
			// commas: ProcedureBeg("X", ["@A INT,", "@B INT"]) gives ALTER PROCEDURE DBO.[X],
			// those two lines, then AS.
			nameProc = string.Format("DBO.[{0}]", nameProc);
			sb.AppendFormat("IF OBJECT_ID('{0}') IS NULL BEGIN\r\n", nameProc);
			sb.AppendFormat("    EXEC('CREATE PROCEDURE {0} AS RETURN')\r\n", nameProc);
			sb.AppendFormat("    GRANT EXECUTE ON {0} TO PUBLIC\r\n", nameProc);
			sb.AppendLine("END");
			sb.AppendLine("GO");
			sb.AppendFormat("ALTER PROCEDURE {0}\r\n", nameProc);
			// Параметры функции
			if (paramList != null)
			{
				foreach (string par in paramList)
				{
					sb.AppendFormat("    {0}\r\n", par);
				}
			}
			sb.AppendLine("AS");
			return sb.ToString();
		}

		public static string AddGlobal(RepTable repTable)
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendLine(Comment());
			sb.AppendLine("-- Добавление GUID колонки, испольуется для идентификации строки");
			sb.AppendLine(Comment());
			// The COL_LENGTH guard means the column is added only once. For table ORDERS this adds
			// ID_ORDERS_GLOBAL with default DF_ORDERS$ID_ORDERS_GLOBAL and unique constraint
			// UK_ORDERS$ID_ORDERS_GLOBAL. The output ends at END, with no newline or GO.
			sb.AppendFormat("IF COL_LENGTH('DBO.[{0}]', 'ID_{0}_GLOBAL') IS NULL BEGIN\r\n", repTable.TableName);
			sb.AppendFormat("    ALTER TABLE DBO.[{0}] ADD ID_{0}_GLOBAL UNIQUEIDENTIFIER NOT NULL\r\n", repTable.TableName);
			sb.AppendFormat("    CONSTRAINT DF_{0}$ID_{0}_GLOBAL DEFAULT(NEWID())\r\n", repTable.TableName);
			sb.AppendFormat("    ALTER TABLE DBO.[{0}] ADD CONSTRAINT UK_{0}$ID_{0}_GLOBAL UNIQUE (ID_{0}_GLOBAL)\r\n", repTable.TableName);
			sb.AppendFormat("END");
			return sb.ToString();
		}
	}



}

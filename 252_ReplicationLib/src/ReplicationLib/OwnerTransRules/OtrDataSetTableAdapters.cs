/*
 * Saves and loads the tables of an OtrDataSet through SqlDataAdapter. The abstract base holds the
 * connection and builds insert, update and delete commands from each subclass's SQL text, column
 * list and key list; each subclass supplies only these strings for one table. Update writes every
 * added, modified and deleted row of that table, and FillByRule loads the rows of one rule into a
 * table. Each adapter handles one table, so the order of calls across tables is left to the
 * caller.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace ReplicationLib.OwnerTransRules.OtrDataSetTableAdapters
{
	/// <summary>
	/// Writes one table of an OtrDataSet (its added, changed and deleted rows) through the
	/// connection the caller sets, and reads the rows of one rule. Written in the shape of the
	/// designer's table adapters the callers use (the .xsd is not in the sources).
	/// </summary>
	public abstract class OtrTableAdapter
	{
		/// <summary>
		/// Must be set before Update or FillByRule, because each command takes the connection when
		/// it is built; the adapter opens a closed connection for the call and closes it again
		/// afterwards.
		/// </summary>
		public SqlConnection Connection { get; set; }

		protected abstract string TableName { get; }

		protected abstract string InsertSql { get; }

		protected abstract string UpdateSql { get; }

		protected abstract string DeleteSql { get; }

		/// <summary>
		/// Columns written by INSERT/UPDATE, each sent as a parameter of the same name.
		/// </summary>
		protected abstract string[] Columns { get; }

		/// <summary>
		/// Key columns, matched by their original values in UPDATE and DELETE (@ORIGINAL_column).
		/// </summary>
		protected abstract string[] Keys { get; }

		public int Update(OtrDataSet dataSet)
		{
			// TableName must match a table name in OtrDataSet.
			DataTable table = dataSet.Tables[TableName];
			using (SqlDataAdapter adapter = new SqlDataAdapter())
			{
				// Insert sends the current value of every column in Columns and no key parameters.
				adapter.InsertCommand = Command(InsertSql, Columns, false);
				// Update sends the current values plus the original keys, so a changed key can be
				// written: with ID_TABLE changed from 3 to 7, @ORIGINAL_ID_TABLE is 3 in the WHERE
				// clause and @ID_TABLE is 7 in the SET clause.
				adapter.UpdateCommand = Command(UpdateSql, Columns, true);
				// Delete sends only the original keys, the one version a deleted row still has.
				adapter.DeleteCommand = Command(DeleteSql, new string[0], true);
				// Returns the number of rows written; rows that succeed are accepted, and a
				// command that affects no row raises DBConcurrencyException.
				return adapter.Update(table);
			}
		}

		private SqlCommand Command(string sql, string[] columns, bool withKeys)
		{
			SqlCommand cmd = new SqlCommand(sql, Connection);
			// The value is a placeholder: for each row the adapter fills it from SourceColumn, by
			// default from the current version.
			foreach (string column in columns)
				cmd.Parameters.Add(new SqlParameter("@" + column, null) { SourceColumn = column });
			if (withKeys)
			{
				// Key parameters take the row's original version, which holds the key as it was
				// last accepted.
				foreach (string key in Keys)
					cmd.Parameters.Add(new SqlParameter("@ORIGINAL_" + key, null) { SourceColumn = key, SourceVersion = DataRowVersion.Original });
			}
			return cmd;
		}

		protected int FillByRule(DataTable table, string sql, Guid idOwnerTransRule)
		{
			using (SqlDataAdapter adapter = new SqlDataAdapter(sql, Connection))
			{
				// AddWithValue infers uniqueidentifier from the Guid.
				adapter.SelectCommand.Parameters.AddWithValue("@ID_OWNER_TRANS_RULE", idOwnerTransRule);
				return adapter.Fill(table);
			}
		}
	}

	public class OWNER_TRANS_RULETableAdapter : OtrTableAdapter
	{
		protected override string TableName { get { return "OWNER_TRANS_RULE"; } }
		/// <summary>
		/// Parameters are matched by name, so the order of Columns does not matter.
		/// </summary>
		protected override string[] Columns { get { return new[] { "ID_OWNER_TRANS_RULE", "NAME", "SQLTEXT", "DESCRIPTION" }; } }
		protected override string[] Keys { get { return new[] { "ID_OWNER_TRANS_RULE" }; } }
		protected override string InsertSql
		{
			get { return "INSERT INTO OWNER_TRANS_RULE (ID_OWNER_TRANS_RULE, NAME, SQLTEXT, DESCRIPTION) VALUES (@ID_OWNER_TRANS_RULE, @NAME, @SQLTEXT, @DESCRIPTION)"; }
		}
		protected override string UpdateSql
		{
			// SET writes the key column too, so a changed ID is saved while the WHERE clause finds
			// the row by its original ID.
			get { return "UPDATE OWNER_TRANS_RULE SET ID_OWNER_TRANS_RULE = @ID_OWNER_TRANS_RULE, NAME = @NAME, SQLTEXT = @SQLTEXT, DESCRIPTION = @DESCRIPTION WHERE ID_OWNER_TRANS_RULE = @ORIGINAL_ID_OWNER_TRANS_RULE"; }
		}
		protected override string DeleteSql
		{
			get { return "DELETE FROM OWNER_TRANS_RULE WHERE ID_OWNER_TRANS_RULE = @ORIGINAL_ID_OWNER_TRANS_RULE"; }
		}
	}

	public class OWNER_TRANS_RULE_TABLETableAdapter : OtrTableAdapter
	{
		protected override string TableName { get { return "OWNER_TRANS_RULE_TABLE"; } }
		protected override string[] Columns { get { return new[] { "ID_OWNER_TRANS_RULE", "ID_TABLE" }; } }
		protected override string[] Keys { get { return new[] { "ID_OWNER_TRANS_RULE", "ID_TABLE" }; } }
		protected override string InsertSql
		{
			get { return "INSERT INTO OWNER_TRANS_RULE_TABLE (ID_OWNER_TRANS_RULE, ID_TABLE) VALUES (@ID_OWNER_TRANS_RULE, @ID_TABLE)"; }
		}
		protected override string UpdateSql
		{
			get { return "UPDATE OWNER_TRANS_RULE_TABLE SET ID_OWNER_TRANS_RULE = @ID_OWNER_TRANS_RULE, ID_TABLE = @ID_TABLE WHERE ID_OWNER_TRANS_RULE = @ORIGINAL_ID_OWNER_TRANS_RULE AND ID_TABLE = @ORIGINAL_ID_TABLE"; }
		}
		protected override string DeleteSql
		{
			get { return "DELETE FROM OWNER_TRANS_RULE_TABLE WHERE ID_OWNER_TRANS_RULE = @ORIGINAL_ID_OWNER_TRANS_RULE AND ID_TABLE = @ORIGINAL_ID_TABLE"; }
		}

		/// <summary>
		/// The document types the rule applies to.
		/// </summary>
		public int FillByIdOwnerTransRule(OtrDataSet.OWNER_TRANS_RULE_TABLEDataTable table, Guid idOwnerTransRule)
		{
			// Only rows of the given rule are read; the table's other rows are kept.
			return FillByRule(table, "SELECT ID_OWNER_TRANS_RULE, ID_TABLE FROM OWNER_TRANS_RULE_TABLE WHERE ID_OWNER_TRANS_RULE = @ID_OWNER_TRANS_RULE", idOwnerTransRule);
		}
	}

	public class OWNER_TRANS_RULE_2_CONTRACTORTableAdapter : OtrTableAdapter
	{
		protected override string TableName { get { return "OWNER_TRANS_RULE_2_CONTRACTOR"; } }
		protected override string[] Columns
		{
			get { return new[] { "ID_OWNER_TRANS_RULE_2_CONTRACTOR", "ID_REPLICATION_CONFIG_FROM", "ID_REPLICATION_CONFIG_TO", "ID_TABLE", "TRANS", "TRANS_ABS" }; }
		}
		protected override string[] Keys { get { return new[] { "ID_OWNER_TRANS_RULE_2_CONTRACTOR" }; } }
		protected override string InsertSql
		{
			get
			{
				return "INSERT INTO OWNER_TRANS_RULE_2_CONTRACTOR (ID_OWNER_TRANS_RULE_2_CONTRACTOR, ID_REPLICATION_CONFIG_FROM, ID_REPLICATION_CONFIG_TO, ID_TABLE, TRANS, TRANS_ABS) "
					+ "VALUES (@ID_OWNER_TRANS_RULE_2_CONTRACTOR, @ID_REPLICATION_CONFIG_FROM, @ID_REPLICATION_CONFIG_TO, @ID_TABLE, @TRANS, @TRANS_ABS)";
			}
		}
		protected override string UpdateSql
		{
			get
			{
				return "UPDATE OWNER_TRANS_RULE_2_CONTRACTOR SET ID_OWNER_TRANS_RULE_2_CONTRACTOR = @ID_OWNER_TRANS_RULE_2_CONTRACTOR, ID_REPLICATION_CONFIG_FROM = @ID_REPLICATION_CONFIG_FROM, "
					+ "ID_REPLICATION_CONFIG_TO = @ID_REPLICATION_CONFIG_TO, ID_TABLE = @ID_TABLE, TRANS = @TRANS, TRANS_ABS = @TRANS_ABS "
					+ "WHERE ID_OWNER_TRANS_RULE_2_CONTRACTOR = @ORIGINAL_ID_OWNER_TRANS_RULE_2_CONTRACTOR";
			}
		}
		protected override string DeleteSql
		{
			get { return "DELETE FROM OWNER_TRANS_RULE_2_CONTRACTOR WHERE ID_OWNER_TRANS_RULE_2_CONTRACTOR = @ORIGINAL_ID_OWNER_TRANS_RULE_2_CONTRACTOR"; }
		}
	}

	public class OWNER_TRANS_RULE_2_CONTRACTOR_EXTTableAdapter : OtrTableAdapter
	{
		protected override string TableName { get { return "OWNER_TRANS_RULE_2_CONTRACTOR_EXT"; } }
		protected override string[] Columns { get { return new[] { "ID_OWNER_TRANS_RULE_2_CONTRACTOR", "ID_OWNER_TRANS_RULE" }; } }
		protected override string[] Keys { get { return new[] { "ID_OWNER_TRANS_RULE_2_CONTRACTOR", "ID_OWNER_TRANS_RULE" }; } }
		protected override string InsertSql
		{
			get { return "INSERT INTO OWNER_TRANS_RULE_2_CONTRACTOR_EXT (ID_OWNER_TRANS_RULE_2_CONTRACTOR, ID_OWNER_TRANS_RULE) VALUES (@ID_OWNER_TRANS_RULE_2_CONTRACTOR, @ID_OWNER_TRANS_RULE)"; }
		}
		protected override string UpdateSql
		{
			get
			{
				return "UPDATE OWNER_TRANS_RULE_2_CONTRACTOR_EXT SET ID_OWNER_TRANS_RULE_2_CONTRACTOR = @ID_OWNER_TRANS_RULE_2_CONTRACTOR, ID_OWNER_TRANS_RULE = @ID_OWNER_TRANS_RULE "
					+ "WHERE ID_OWNER_TRANS_RULE_2_CONTRACTOR = @ORIGINAL_ID_OWNER_TRANS_RULE_2_CONTRACTOR AND ID_OWNER_TRANS_RULE = @ORIGINAL_ID_OWNER_TRANS_RULE";
			}
		}
		protected override string DeleteSql
		{
			get { return "DELETE FROM OWNER_TRANS_RULE_2_CONTRACTOR_EXT WHERE ID_OWNER_TRANS_RULE_2_CONTRACTOR = @ORIGINAL_ID_OWNER_TRANS_RULE_2_CONTRACTOR AND ID_OWNER_TRANS_RULE = @ORIGINAL_ID_OWNER_TRANS_RULE"; }
		}

		/// <summary>
		/// Where the rule is chosen (its uses by node pairs).
		/// </summary>
		public int FillByIdOwnerTransRule(OtrDataSet.OWNER_TRANS_RULE_2_CONTRACTOR_EXTDataTable table, Guid idOwnerTransRule)
		{
			// Reads the links to the given condition from every transfer mode.
			return FillByRule(table, "SELECT ID_OWNER_TRANS_RULE_2_CONTRACTOR, ID_OWNER_TRANS_RULE FROM OWNER_TRANS_RULE_2_CONTRACTOR_EXT WHERE ID_OWNER_TRANS_RULE = @ID_OWNER_TRANS_RULE", idOwnerTransRule);
		}
	}
}

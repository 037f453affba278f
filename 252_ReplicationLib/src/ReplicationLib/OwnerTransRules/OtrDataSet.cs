/*
 * Typed DataSet of owner transfer rules, built entirely in code. Each nested table class declares
 * its columns and primary key, each row class wraps column access in typed properties, and the
 * tables offer Add and Find helpers. The set's fields cache its four tables and are rebound by
 * InitVars after construction, deserialization and Clone. The three relations exist only for
 * navigation through the rows' GetXxxRows methods, which return an empty array when a row is
 * outside a data set.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Runtime.Serialization;

namespace ReplicationLib.OwnerTransRules
{
	/// <summary>
	/// Typed data set of the owner transfer rules (written by hand in the shape the callers use:
	/// the designer's .xsd is not in the sources). OWNER_TRANS_RULE holds the conditions (SQL
	/// filters), OWNER_TRANS_RULE_TABLE the document types a condition applies to,
	/// OWNER_TRANS_RULE_2_CONTRACTOR the transfer mode per pair of replication nodes and document
	/// type, OWNER_TRANS_RULE_2_CONTRACTOR_EXT the conditions chosen for such a mode. The
	/// relations carry no constraints: a data set may hold child rows whose parents were not
	/// loaded.
	/// </summary>
	[Serializable]
	[DesignerCategory("code")]
	public class OtrDataSet : DataSet
	{
		/// <summary>
		/// Cached references to the tables in Tables; they must be rebound whenever this set holds
		/// different table objects, or the typed properties would point at tables that are not its
		/// own.
		/// </summary>
		private OWNER_TRANS_RULEDataTable tableOWNER_TRANS_RULE;
		private OWNER_TRANS_RULE_TABLEDataTable tableOWNER_TRANS_RULE_TABLE;
		private OWNER_TRANS_RULE_2_CONTRACTORDataTable tableOWNER_TRANS_RULE_2_CONTRACTOR;
		private OWNER_TRANS_RULE_2_CONTRACTOR_EXTDataTable tableOWNER_TRANS_RULE_2_CONTRACTOR_EXT;

		public OtrDataSet()
		{
			DataSetName = "OtrDataSet";
			// Tables are added before InitVars because InitVars finds them by name.
			Tables.Add(new OWNER_TRANS_RULEDataTable());
			Tables.Add(new OWNER_TRANS_RULE_TABLEDataTable());
			Tables.Add(new OWNER_TRANS_RULE_2_CONTRACTORDataTable());
			Tables.Add(new OWNER_TRANS_RULE_2_CONTRACTOR_EXTDataTable());
			// The relations below read their columns through the cached fields, so InitVars has to
			// run first.
			InitVars();
			// The last argument, false, means no ForeignKeyConstraint is created: a child row
			// whose parent is absent is accepted, and removing a parent leaves its children alone.
			Relations.Add(new DataRelation("FK_OWNER_TRANS_RULE_TABLE_OWNER_TRANS_RULE",
				tableOWNER_TRANS_RULE.ID_OWNER_TRANS_RULEColumn, tableOWNER_TRANS_RULE_TABLE.ID_OWNER_TRANS_RULEColumn, false));
			Relations.Add(new DataRelation("FK_OWNER_TRANS_RULE_2_CONTRACTOR_EXT_OWNER_TRANS_RULE",
				tableOWNER_TRANS_RULE.ID_OWNER_TRANS_RULEColumn, tableOWNER_TRANS_RULE_2_CONTRACTOR_EXT.ID_OWNER_TRANS_RULEColumn, false));
			Relations.Add(new DataRelation("FK_OWNER_TRANS_RULE_2_CONTRACTOR_EXT_OWNER_TRANS_RULE_2_CONTRACTOR",
				tableOWNER_TRANS_RULE_2_CONTRACTOR.ID_OWNER_TRANS_RULE_2_CONTRACTORColumn, tableOWNER_TRANS_RULE_2_CONTRACTOR_EXT.ID_OWNER_TRANS_RULE_2_CONTRACTORColumn, false));
		}

		/// <summary>
		/// Rebinds the fields to whatever tables the base constructor restored.
		/// </summary>
		protected OtrDataSet(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			InitVars();
		}

		public OWNER_TRANS_RULEDataTable OWNER_TRANS_RULE
		{
			get { return tableOWNER_TRANS_RULE; }
		}

		public OWNER_TRANS_RULE_TABLEDataTable OWNER_TRANS_RULE_TABLE
		{
			get { return tableOWNER_TRANS_RULE_TABLE; }
		}

		public OWNER_TRANS_RULE_2_CONTRACTORDataTable OWNER_TRANS_RULE_2_CONTRACTOR
		{
			get { return tableOWNER_TRANS_RULE_2_CONTRACTOR; }
		}

		public OWNER_TRANS_RULE_2_CONTRACTOR_EXTDataTable OWNER_TRANS_RULE_2_CONTRACTOR_EXT
		{
			get { return tableOWNER_TRANS_RULE_2_CONTRACTOR_EXT; }
		}

		/// <summary>
		/// GetChanges and Copy go through Clone: the copy is typed too.
		/// </summary>
		public override DataSet Clone()
		{
			// base.Clone builds a new instance of this type with the same schema and no rows;
			// InitVars then binds its fields to its own tables.
			OtrDataSet cln = (OtrDataSet)base.Clone();
			cln.InitVars();
			return cln;
		}

		/// <summary>
		/// Binds each typed field to the table stored under its name in Tables.
		/// </summary>
		private void InitVars()
		{
			// A missing table yields null; a table of another class stored under this name makes
			// the cast throw InvalidCastException.
			tableOWNER_TRANS_RULE = (OWNER_TRANS_RULEDataTable)Tables["OWNER_TRANS_RULE"];
			tableOWNER_TRANS_RULE_TABLE = (OWNER_TRANS_RULE_TABLEDataTable)Tables["OWNER_TRANS_RULE_TABLE"];
			tableOWNER_TRANS_RULE_2_CONTRACTOR = (OWNER_TRANS_RULE_2_CONTRACTORDataTable)Tables["OWNER_TRANS_RULE_2_CONTRACTOR"];
			tableOWNER_TRANS_RULE_2_CONTRACTOR_EXT = (OWNER_TRANS_RULE_2_CONTRACTOR_EXTDataTable)Tables["OWNER_TRANS_RULE_2_CONTRACTOR_EXT"];
		}

		/// <summary>
		/// With allowNull false, the table rejects DBNull in that column once a row is in it.
		/// </summary>
		private static DataColumn AddColumn(DataTable table, string name, Type type, bool allowNull)
		{
			DataColumn column = new DataColumn(name, type);
			column.AllowDBNull = allowNull;
			table.Columns.Add(column);
			return column;
		}

		/// <summary>
		/// Reads a nullable column: DBNull becomes default(T), so a missing string reads null and a
		/// missing bool reads false; for example, TRANS on a row fresh from NewRow reads false.
		/// </summary>
		private static T Get<T>(DataRow row, DataColumn column)
		{
			object value = row[column];
			// The direct cast needs the stored object to be of type T, which holds because each
			// column converts values to its own type.
			return value == DBNull.Value ? default(T) : (T)value;
		}

		private static DataRow[] Children(DataRow row, string relation)
		{
			// A row whose table is in no data set, or a relation name that is not found, gives an
			// empty array instead of an exception.
			DataRelation rel = row.Table.DataSet == null ? null : row.Table.DataSet.Relations[relation];
			return rel == null ? new DataRow[0] : row.GetChildRows(rel);
		}

		#region OWNER_TRANS_RULE

		[Serializable]
		public class OWNER_TRANS_RULEDataTable : TypedTableBase<OWNER_TRANS_RULERow>
		{
			public OWNER_TRANS_RULEDataTable()
			{
				TableName = "OWNER_TRANS_RULE";
				// The key column does not take nulls, and the primary key gives Find its index.
				DataColumn id = AddColumn(this, "ID_OWNER_TRANS_RULE", typeof(Guid), false);
				AddColumn(this, "NAME", typeof(string), true);
				AddColumn(this, "SQLTEXT", typeof(string), true);
				AddColumn(this, "DESCRIPTION", typeof(string), true);
				// The primary key also adds a unique constraint, so adding a second row with the
				// same Guid throws ConstraintException.
				PrimaryKey = new[] { id };
			}

			protected OWNER_TRANS_RULEDataTable(SerializationInfo info, StreamingContext context) : base(info, context) { }

			/// <summary>
			/// Columns are looked up by name on every call, so they stay valid in a clone whose
			/// column objects differ.
			/// </summary>
			public DataColumn ID_OWNER_TRANS_RULEColumn { get { return Columns["ID_OWNER_TRANS_RULE"]; } }
			public DataColumn NAMEColumn { get { return Columns["NAME"]; } }
			public DataColumn SQLTEXTColumn { get { return Columns["SQLTEXT"]; } }
			public DataColumn DESCRIPTIONColumn { get { return Columns["DESCRIPTION"]; } }

			/// <summary>
			/// Rows are created by NewRowFromBuilder below, so the cast holds for rows this table
			/// made.
			/// </summary>
			public OWNER_TRANS_RULERow this[int index] { get { return (OWNER_TRANS_RULERow)Rows[index]; } }

			public OWNER_TRANS_RULERow AddOWNER_TRANS_RULERow(Guid ID_OWNER_TRANS_RULE, string NAME, string SQLTEXT, string DESCRIPTION)
			{
				OWNER_TRANS_RULERow row = (OWNER_TRANS_RULERow)NewRow();
				// Values go in column order: ID_OWNER_TRANS_RULE, NAME, SQLTEXT, DESCRIPTION.
				row.ItemArray = new object[] { ID_OWNER_TRANS_RULE, NAME, SQLTEXT, DESCRIPTION };
				Rows.Add(row);
				return row;
			}

			public OWNER_TRANS_RULERow FindByID_OWNER_TRANS_RULE(Guid ID_OWNER_TRANS_RULE)
			{
				// Find searches by primary key and returns null when no row has that ID.
				return (OWNER_TRANS_RULERow)Rows.Find(ID_OWNER_TRANS_RULE);
			}

			/// <summary>
			/// CreateInstance lets Clone and Copy of the table produce this typed class, and
			/// NewRowFromBuilder makes NewRow return typed rows, which the casts in the Add methods
			/// rely on.
			/// </summary>
			protected override DataTable CreateInstance() { return new OWNER_TRANS_RULEDataTable(); }
			protected override Type GetRowType() { return typeof(OWNER_TRANS_RULERow); }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new OWNER_TRANS_RULERow(builder); }
		}

		public class OWNER_TRANS_RULERow : DataRow
		{
			/// <summary>
			/// The owning table, kept so each property reaches its columns without a cast.
			/// </summary>
			private readonly OWNER_TRANS_RULEDataTable table;

			internal OWNER_TRANS_RULERow(DataRowBuilder rb) : base(rb)
			{
				table = (OWNER_TRANS_RULEDataTable)Table;
			}

			public Guid ID_OWNER_TRANS_RULE
			{
				// This is a direct cast, so reading the ID while it is still DBNull throws
				// InvalidCastException.
				get { return (Guid)this[table.ID_OWNER_TRANS_RULEColumn]; }
				set { this[table.ID_OWNER_TRANS_RULEColumn] = value; }
			}

			public string NAME
			{
				get { return Get<string>(this, table.NAMEColumn); }
				// Null is stored as DBNull and the getter turns DBNull back into null, so null
				// round-trips.
				set { this[table.NAMEColumn] = (object)value ?? DBNull.Value; }
			}

			public string SQLTEXT
			{
				get { return Get<string>(this, table.SQLTEXTColumn); }
				set { this[table.SQLTEXTColumn] = (object)value ?? DBNull.Value; }
			}

			public string DESCRIPTION
			{
				get { return Get<string>(this, table.DESCRIPTIONColumn); }
				set { this[table.DESCRIPTIONColumn] = (object)value ?? DBNull.Value; }
			}

			public OWNER_TRANS_RULE_TABLERow[] GetOWNER_TRANS_RULE_TABLERows()
			{
				// Child rows come through the relation named here; the name must match the one
				// added in the OtrDataSet constructor.
				return Array.ConvertAll(Children(this, "FK_OWNER_TRANS_RULE_TABLE_OWNER_TRANS_RULE"), r => (OWNER_TRANS_RULE_TABLERow)r);
			}

			public OWNER_TRANS_RULE_2_CONTRACTOR_EXTRow[] GetOWNER_TRANS_RULE_2_CONTRACTOR_EXTRows()
			{
				// Uses of this condition by transfer modes; empty when the row is not in a data
				// set.
				return Array.ConvertAll(Children(this, "FK_OWNER_TRANS_RULE_2_CONTRACTOR_EXT_OWNER_TRANS_RULE"), r => (OWNER_TRANS_RULE_2_CONTRACTOR_EXTRow)r);
			}
		}

		#endregion

		#region OWNER_TRANS_RULE_TABLE

		[Serializable]
		public class OWNER_TRANS_RULE_TABLEDataTable : TypedTableBase<OWNER_TRANS_RULE_TABLERow>
		{
			public OWNER_TRANS_RULE_TABLEDataTable()
			{
				TableName = "OWNER_TRANS_RULE_TABLE";
				DataColumn rule = AddColumn(this, "ID_OWNER_TRANS_RULE", typeof(Guid), false);
				DataColumn idTable = AddColumn(this, "ID_TABLE", typeof(short), false);
				// Composite key: one rule lists a document type at most once, so adding (rule, 5)
				// twice throws ConstraintException.
				PrimaryKey = new[] { rule, idTable };
			}

			protected OWNER_TRANS_RULE_TABLEDataTable(SerializationInfo info, StreamingContext context) : base(info, context) { }

			public DataColumn ID_OWNER_TRANS_RULEColumn { get { return Columns["ID_OWNER_TRANS_RULE"]; } }
			public DataColumn ID_TABLEColumn { get { return Columns["ID_TABLE"]; } }

			/// <summary>
			/// Takes the parent row rather than its ID, and the new row is added to this table at
			/// once.
			/// </summary>
			public OWNER_TRANS_RULE_TABLERow AddOWNER_TRANS_RULE_TABLERow(OWNER_TRANS_RULERow parentOWNER_TRANS_RULERow, short ID_TABLE)
			{
				OWNER_TRANS_RULE_TABLERow row = (OWNER_TRANS_RULE_TABLERow)NewRow();
				// Only the parent's ID is copied; the parent row itself need not belong to this
				// data set.
				row.ItemArray = new object[] { parentOWNER_TRANS_RULERow.ID_OWNER_TRANS_RULE, ID_TABLE };
				Rows.Add(row);
				return row;
			}

			public OWNER_TRANS_RULE_TABLERow FindByID_OWNER_TRANS_RULEID_TABLE(Guid ID_OWNER_TRANS_RULE, short ID_TABLE)
			{
				// Key values must be given in the order of the PrimaryKey array: rule ID, then
				// table ID.
				return (OWNER_TRANS_RULE_TABLERow)Rows.Find(new object[] { ID_OWNER_TRANS_RULE, ID_TABLE });
			}

			/// <summary>
			/// As in OWNER_TRANS_RULEDataTable, these overrides keep clones and new rows typed.
			/// </summary>
			protected override DataTable CreateInstance() { return new OWNER_TRANS_RULE_TABLEDataTable(); }
			protected override Type GetRowType() { return typeof(OWNER_TRANS_RULE_TABLERow); }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new OWNER_TRANS_RULE_TABLERow(builder); }
		}

		public class OWNER_TRANS_RULE_TABLERow : DataRow
		{
			private readonly OWNER_TRANS_RULE_TABLEDataTable table;

			internal OWNER_TRANS_RULE_TABLERow(DataRowBuilder rb) : base(rb)
			{
				table = (OWNER_TRANS_RULE_TABLEDataTable)Table;
			}

			public Guid ID_OWNER_TRANS_RULE
			{
				get { return (Guid)this[table.ID_OWNER_TRANS_RULEColumn]; }
				set { this[table.ID_OWNER_TRANS_RULEColumn] = value; }
			}

			public short ID_TABLE
			{
				// This is a direct cast; the column refuses DBNull once the row is in the table,
				// so only a fresh row can fail here.
				get { return (short)this[table.ID_TABLEColumn]; }
				set { this[table.ID_TABLEColumn] = value; }
			}
		}

		#endregion

		#region OWNER_TRANS_RULE_2_CONTRACTOR

		[Serializable]
		public class OWNER_TRANS_RULE_2_CONTRACTORDataTable : TypedTableBase<OWNER_TRANS_RULE_2_CONTRACTORRow>
		{
			public OWNER_TRANS_RULE_2_CONTRACTORDataTable()
			{
				TableName = "OWNER_TRANS_RULE_2_CONTRACTOR";
				DataColumn id = AddColumn(this, "ID_OWNER_TRANS_RULE_2_CONTRACTOR", typeof(Guid), false);
				AddColumn(this, "ID_REPLICATION_CONFIG_FROM", typeof(Guid), false);
				AddColumn(this, "ID_REPLICATION_CONFIG_TO", typeof(Guid), false);
				AddColumn(this, "ID_TABLE", typeof(short), false);
				// TRANS and TRANS_ABS refuse nulls, so rows in the table carry both flags.
				AddColumn(this, "TRANS", typeof(bool), false);
				AddColumn(this, "TRANS_ABS", typeof(bool), false);
				PrimaryKey = new[] { id };
			}

			protected OWNER_TRANS_RULE_2_CONTRACTORDataTable(SerializationInfo info, StreamingContext context) : base(info, context) { }

			public DataColumn ID_OWNER_TRANS_RULE_2_CONTRACTORColumn { get { return Columns["ID_OWNER_TRANS_RULE_2_CONTRACTOR"]; } }
			public DataColumn ID_REPLICATION_CONFIG_FROMColumn { get { return Columns["ID_REPLICATION_CONFIG_FROM"]; } }
			public DataColumn ID_REPLICATION_CONFIG_TOColumn { get { return Columns["ID_REPLICATION_CONFIG_TO"]; } }
			public DataColumn ID_TABLEColumn { get { return Columns["ID_TABLE"]; } }
			public DataColumn TRANSColumn { get { return Columns["TRANS"]; } }
			public DataColumn TRANS_ABSColumn { get { return Columns["TRANS_ABS"]; } }

			public OWNER_TRANS_RULE_2_CONTRACTORRow AddOWNER_TRANS_RULE_2_CONTRACTORRow(Guid ID_OWNER_TRANS_RULE_2_CONTRACTOR,
				Guid ID_REPLICATION_CONFIG_FROM, Guid ID_REPLICATION_CONFIG_TO, short ID_TABLE, bool TRANS, bool TRANS_ABS)
			{
				OWNER_TRANS_RULE_2_CONTRACTORRow row = (OWNER_TRANS_RULE_2_CONTRACTORRow)NewRow();
				// The row is filled through the typed setters while it is still detached; key and
				// null checks run when Rows.Add attaches it.
				row.ID_OWNER_TRANS_RULE_2_CONTRACTOR = ID_OWNER_TRANS_RULE_2_CONTRACTOR;
				row.ID_REPLICATION_CONFIG_FROM = ID_REPLICATION_CONFIG_FROM;
				row.ID_REPLICATION_CONFIG_TO = ID_REPLICATION_CONFIG_TO;
				row.ID_TABLE = ID_TABLE;
				row.TRANS = TRANS;
				row.TRANS_ABS = TRANS_ABS;
				Rows.Add(row);
				return row;
			}

			/// <summary>
			/// Returns null when no row has that ID.
			/// </summary>
			public OWNER_TRANS_RULE_2_CONTRACTORRow FindByID_OWNER_TRANS_RULE_2_CONTRACTOR(Guid ID_OWNER_TRANS_RULE_2_CONTRACTOR)
			{
				return (OWNER_TRANS_RULE_2_CONTRACTORRow)Rows.Find(ID_OWNER_TRANS_RULE_2_CONTRACTOR);
			}

			protected override DataTable CreateInstance() { return new OWNER_TRANS_RULE_2_CONTRACTORDataTable(); }
			protected override Type GetRowType() { return typeof(OWNER_TRANS_RULE_2_CONTRACTORRow); }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new OWNER_TRANS_RULE_2_CONTRACTORRow(builder); }
		}

		public class OWNER_TRANS_RULE_2_CONTRACTORRow : DataRow
		{
			private readonly OWNER_TRANS_RULE_2_CONTRACTORDataTable table;

			internal OWNER_TRANS_RULE_2_CONTRACTORRow(DataRowBuilder rb) : base(rb)
			{
				table = (OWNER_TRANS_RULE_2_CONTRACTORDataTable)Table;
			}

			public Guid ID_OWNER_TRANS_RULE_2_CONTRACTOR
			{
				get { return (Guid)this[table.ID_OWNER_TRANS_RULE_2_CONTRACTORColumn]; }
				set { this[table.ID_OWNER_TRANS_RULE_2_CONTRACTORColumn] = value; }
			}

			public Guid ID_REPLICATION_CONFIG_FROM
			{
				get { return (Guid)this[table.ID_REPLICATION_CONFIG_FROMColumn]; }
				set { this[table.ID_REPLICATION_CONFIG_FROMColumn] = value; }
			}

			public Guid ID_REPLICATION_CONFIG_TO
			{
				get { return (Guid)this[table.ID_REPLICATION_CONFIG_TOColumn]; }
				set { this[table.ID_REPLICATION_CONFIG_TOColumn] = value; }
			}

			public short ID_TABLE
			{
				// Convert.ToInt16 accepts any numeric value that fits a short and throws on
				// DBNull.
				get { return Convert.ToInt16(this[table.ID_TABLEColumn]); }
				set { this[table.ID_TABLEColumn] = value; }
			}

			public bool TRANS
			{
				// Get<bool> turns DBNull into false instead of throwing.
				get { return Get<bool>(this, table.TRANSColumn); }
				set { this[table.TRANSColumn] = value; }
			}

			public bool TRANS_ABS
			{
				get { return Get<bool>(this, table.TRANS_ABSColumn); }
				set { this[table.TRANS_ABSColumn] = value; }
			}

			public OWNER_TRANS_RULE_2_CONTRACTOR_EXTRow[] GetOWNER_TRANS_RULE_2_CONTRACTOR_EXTRows()
			{
				// The conditions chosen for this transfer mode, reached through the relation on
				// ID_OWNER_TRANS_RULE_2_CONTRACTOR.
				return Array.ConvertAll(Children(this, "FK_OWNER_TRANS_RULE_2_CONTRACTOR_EXT_OWNER_TRANS_RULE_2_CONTRACTOR"), r => (OWNER_TRANS_RULE_2_CONTRACTOR_EXTRow)r);
			}
		}

		#endregion

		#region OWNER_TRANS_RULE_2_CONTRACTOR_EXT

		[Serializable]
		public class OWNER_TRANS_RULE_2_CONTRACTOR_EXTDataTable : TypedTableBase<OWNER_TRANS_RULE_2_CONTRACTOR_EXTRow>
		{
			public OWNER_TRANS_RULE_2_CONTRACTOR_EXTDataTable()
			{
				TableName = "OWNER_TRANS_RULE_2_CONTRACTOR_EXT";
				DataColumn otr2c = AddColumn(this, "ID_OWNER_TRANS_RULE_2_CONTRACTOR", typeof(Guid), false);
				DataColumn rule = AddColumn(this, "ID_OWNER_TRANS_RULE", typeof(Guid), false);
				// Composite key: a transfer mode picks a given condition at most once.
				PrimaryKey = new[] { otr2c, rule };
			}

			protected OWNER_TRANS_RULE_2_CONTRACTOR_EXTDataTable(SerializationInfo info, StreamingContext context) : base(info, context) { }

			public DataColumn ID_OWNER_TRANS_RULE_2_CONTRACTORColumn { get { return Columns["ID_OWNER_TRANS_RULE_2_CONTRACTOR"]; } }
			public DataColumn ID_OWNER_TRANS_RULEColumn { get { return Columns["ID_OWNER_TRANS_RULE"]; } }

			public OWNER_TRANS_RULE_2_CONTRACTOR_EXTRow AddOWNER_TRANS_RULE_2_CONTRACTOR_EXTRow(
				OWNER_TRANS_RULE_2_CONTRACTORRow parentOWNER_TRANS_RULE_2_CONTRACTORRow, OWNER_TRANS_RULERow parentOWNER_TRANS_RULERow)
			{
				OWNER_TRANS_RULE_2_CONTRACTOR_EXTRow row = (OWNER_TRANS_RULE_2_CONTRACTOR_EXTRow)NewRow();
				// The order matches the columns: the mode's ID first, then the condition's ID.
				row.ItemArray = new object[]
				{
					parentOWNER_TRANS_RULE_2_CONTRACTORRow.ID_OWNER_TRANS_RULE_2_CONTRACTOR,
					parentOWNER_TRANS_RULERow.ID_OWNER_TRANS_RULE
				};
				Rows.Add(row);
				return row;
			}

			public OWNER_TRANS_RULE_2_CONTRACTOR_EXTRow FindByID_OWNER_TRANS_RULE_2_CONTRACTORID_OWNER_TRANS_RULE(Guid ID_OWNER_TRANS_RULE_2_CONTRACTOR, Guid ID_OWNER_TRANS_RULE)
			{
				// Arguments follow the key order: mode ID, then rule ID.
				return (OWNER_TRANS_RULE_2_CONTRACTOR_EXTRow)Rows.Find(new object[] { ID_OWNER_TRANS_RULE_2_CONTRACTOR, ID_OWNER_TRANS_RULE });
			}

			protected override DataTable CreateInstance() { return new OWNER_TRANS_RULE_2_CONTRACTOR_EXTDataTable(); }
			protected override Type GetRowType() { return typeof(OWNER_TRANS_RULE_2_CONTRACTOR_EXTRow); }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new OWNER_TRANS_RULE_2_CONTRACTOR_EXTRow(builder); }
		}

		public class OWNER_TRANS_RULE_2_CONTRACTOR_EXTRow : DataRow
		{
			private readonly OWNER_TRANS_RULE_2_CONTRACTOR_EXTDataTable table;

			internal OWNER_TRANS_RULE_2_CONTRACTOR_EXTRow(DataRowBuilder rb) : base(rb)
			{
				table = (OWNER_TRANS_RULE_2_CONTRACTOR_EXTDataTable)Table;
			}

			public Guid ID_OWNER_TRANS_RULE_2_CONTRACTOR
			{
				get { return (Guid)this[table.ID_OWNER_TRANS_RULE_2_CONTRACTORColumn]; }
				set { this[table.ID_OWNER_TRANS_RULE_2_CONTRACTORColumn] = value; }
			}

			public Guid ID_OWNER_TRANS_RULE
			{
				get { return (Guid)this[table.ID_OWNER_TRANS_RULEColumn]; }
				set { this[table.ID_OWNER_TRANS_RULEColumn] = value; }
			}
		}

		#endregion
	}
}

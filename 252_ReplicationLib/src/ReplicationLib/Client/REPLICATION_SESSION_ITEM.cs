/*
 * Holds one replicated document row for a selectable table-editor list. FromDataRow fills the
 * identity and display fields from a DataRow, FromDataReader fills only the two identity fields,
 * and ToXml writes the identity plus the IS_NEW flag. Two items are equal when both ID_ROW_GLOBAL
 * and ID_TABLE match. FILTERED_REPL_SESSION_ITEM extends both loaders with a FILTERED flag.
 */
using System;
using System.Text;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Xml;
using ralraRex.CommonEx;
using ralraRex.MetaData.Core;
using ralraRex.Replication;
using ralraRex.MetaData.Server;

namespace ReplicationLib.Client
{
	public class REPLICATION_SESSION_ITEM : ralraRex.MetaData.Core.MetaGe.ITableEditorItem, IEquatable<REPLICATION_SESSION_ITEM>
	{
		Guid id_row_global = Guid.Empty;
		long id_table = 0;
		string doc_name = string.Empty;
		string doc_num = string.Empty;
		DateTime doc_date = DateTime.MinValue;
		string doc_state = string.Empty;
		string contractor_from = string.Empty;
		string contractor_to = string.Empty;
		/// <summary>
		/// Items start selected, so every row of a freshly loaded list is ticked until the user
		/// changes it.
		/// </summary>
		bool selected = true;
		bool is_new = false;

		public Guid ID_ROW_GLOBAL
		{
			get { return id_row_global; }
			set { id_row_global = value; }
		}
		public long ID_TABLE
		{
			get { return id_table; }
			set { id_table = value; }
		}
		public string DOC_NAME
		{
			get { return doc_name; }
			set { doc_name = value; }
		}
		public string DOC_NUM
		{
			get { return doc_num; }
			set { doc_num = value; }
		}
		public DateTime DOC_DATE
		{
			get { return doc_date; }
			set { doc_date = value; }
		}
		public string DOC_STATE
		{
			get { return doc_state; }
			set
			{
				// Turns the stored state codes SAVE, PROC and DEL into Russian display labels. Any
				// other value, including a label that has already been translated, is kept as
				// given, so assigning the same state twice gives the same result.
				switch (value)
				{
					case "SAVE":
						doc_state = "Новый";
						break;
					case "PROC":
						doc_state = "Отработан";
						break;
					case "DEL":
						doc_state = "Удален";
						break;
					default:
						doc_state = value;
						break;
				}
			}
		}
		public string CONTRACTOR_FROM
		{
			get { return contractor_from; }
			set { contractor_from = value; }
		}
		public string CONTRACTOR_TO
		{
			get { return contractor_to; }
			set { contractor_to = value; }
		}
		public bool IS_NEW
		{
			get { return is_new; }
			set { is_new = value; }
		}

		#region ITableEditorItem Members

		public bool Selected
		{
			get { return selected; }
			set { selected = value; }
		}

		#endregion

		#region IItemXml Members

		public virtual void FromDataRow(DataRow dr)
		{
			id_row_global = dr.GetGuid("ID_ROW_GLOBAL");
			id_table = dr.GetLong("ID_TABLE");
			
			doc_name = dr.GetString("DOC_NAME");
			doc_num = dr.GetString("DOC_NUM");
			doc_date = dr.GetDate("DOC_DATE");
			// Goes through the DOC_STATE setter rather than the field so that the raw state code
			// becomes its display label.
			DOC_STATE = dr.GetString("DOC_STATE");

			contractor_from = dr.GetString("CONTRACTOR_FROM");
			contractor_to = dr.GetString("CONTRACTOR_TO");
		}

		/// <summary>
		/// Writes only the identity and the IS_NEW flag. The document name, number, date, state and
		/// contractors loaded by FromDataRow are not written.
		/// </summary>
		public virtual void ToXml(XmlNode node)
		{
			node.AddNode("ID_ROW_GLOBAL", id_row_global);
			node.AddNode("ID_TABLE", id_table);
			node.AddNode("IS_NEW", is_new);
		}

		#endregion

		#region IEquatable<REPLICATION_SESSION_ITEM> Members

		public bool Equals(REPLICATION_SESSION_ITEM other)
		{
			// Document fields and state play no part, so two loads of the same row compare equal
			// even when their display data differs.
			return other != null && other.ID_ROW_GLOBAL == ID_ROW_GLOBAL && other.ID_TABLE == ID_TABLE;
		}

		#endregion

		public virtual void FromDataReader(SqlDataReader reader)
		{
			id_row_global = reader.GetGuid(reader.GetOrdinal("ID_ROW_GLOBAL"));
			// ID_TABLE is read as a 16-bit integer and widened to long. Every field other than the
			// two identity fields keeps its previous value.
			id_table = reader.GetInt16(reader.GetOrdinal("ID_TABLE"));
		}
	}

	public class FILTERED_REPL_SESSION_ITEM : REPLICATION_SESSION_ITEM
	{
		bool filtered = false;

		public bool Filtered
		{
			get { return filtered; }
			set { filtered = value; }
		}

		public override void FromDataRow(DataRow dr)
		{
			// The base fields are loaded first, then the extra FILTERED column from the same row.
			base.FromDataRow(dr);
			Filtered = dr.GetBool("FILTERED");
		}

		public override void FromDataReader(SqlDataReader reader)
		{
			base.FromDataReader(reader);
			Filtered = reader.GetBoolean(reader.GetOrdinal("FILTERED"));
		}
	}
}

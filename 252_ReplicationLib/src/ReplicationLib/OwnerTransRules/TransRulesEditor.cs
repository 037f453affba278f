/*
 * Edits which document types pass owner rights from one replication node to another, and under
 * which conditions. InitEditor must run after Connection is set: it loads one rule row per
 * document type for the node pair and fills the left list. It then loads the available conditions
 * and the selected condition links for every row. Picking a list item moves the binding position
 * on OWNER_TRANS_RULE_2_CONTRACTOR, which raises CurrentChanged and redraws the right panel
 * through setTable. The radio buttons and condition checkboxes write straight back into the rows
 * of otrDataSet.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using ralraRex.MetaData.Core;
using ReplicationLib;
using ReplicationLib.Properties;

namespace ReplicationLib.OwnerTransRules
{
	public class TransRulesEditor : System.Windows.Forms.UserControl
	{
		public TransRulesEditor()
			:
			base()
		{
			InitializeComponent();
			contractorInfoPanelFrom.Text = "ОТ УЧАСТНИКА";
			contractorInfoPanelTo.Text = "УЧАСТНИКУ";
			// Selection in listViewTables only moves this binding position, so this handler is the
			// single path that refreshes the right panel.
			BindingContext[otrDataSet, "OWNER_TRANS_RULE_2_CONTRACTOR"].CurrentChanged += new EventHandler(TransRulesEditor_CurrentChanged);
		}

		private void TransRulesEditor_CurrentChanged(object sender, System.EventArgs e)
		{
			// Position -1 (nothing selected) gives a null row; the panel is disabled instead of
			// being filled.
			if (CurrentTableRow == null)
			{
				resetTable();
				return;
			}
		
			setTable();
		}
		
		/// <summary>
		/// Read only by setTable when it enables the transfer group, so a change takes effect at
		/// the next row switch.
		/// </summary>
		private bool fReadOnly;
		public bool ReadOnly
		{
			get { return fReadOnly; }
			set { fReadOnly = value; }
		}

		private ReplicationNodeDescription fNodeFrom = null;
		public ReplicationNodeDescription NodeFrom
		{
			get { return fNodeFrom; }
			set
			{
				fNodeFrom = value;
				// The setter also pushes the node into its header panel; NodeTo mirrors this for
				// the right-hand panel.
				contractorInfoPanelFrom.NodeInfo = value;
			}
		}

		private ReplicationNodeDescription fNodeTo = null;
		public ReplicationNodeDescription NodeTo
		{
			get { return fNodeTo; }
			set
			{
				fNodeTo = value;
				contractorInfoPanelTo.NodeInfo = value;
			}
		}

		private System.Data.SqlClient.SqlConnection fConnection = null;
		public System.Data.SqlClient.SqlConnection Connection
		{
			get { return fConnection; }
			set { fConnection = value; }
		}
	
		public void InitEditor(ReplicationNodeDescription from, ReplicationNodeDescription to)
		{
			NodeFrom = from;
			NodeTo = to;
			
			string doctypesSql = String.Format(@"SELECT * FROM MV_REPLICATION_DOCUMENT_TYPE ORDER BY DOC_NAME");
			System.Data.SqlClient.SqlDataAdapter doctypesAdapter = new System.Data.SqlClient.SqlDataAdapter(doctypesSql, Connection);
			DataTable doc_types = new DataTable();
			// Every document type will get a list item, even one with no saved rule for this node
			// pair.
			doctypesAdapter.Fill(doc_types);
			
			string sql = @"EXEC PL_OTR_TABLES @ID_FROM, @ID_TO";
			System.Data.SqlClient.SqlDataAdapter adapter = new System.Data.SqlClient.SqlDataAdapter(sql, Connection);
			adapter.SelectCommand.Parameters.AddWithValue("@ID_FROM", NodeFrom.Id);
			adapter.SelectCommand.Parameters.AddWithValue("@ID_TO", NodeTo.Id);
			// Loads the rules already stored for this exact pair of node ids.
			adapter.Fill(otrDataSet.OWNER_TRANS_RULE_2_CONTRACTOR);
			
			foreach (DataRow row in doc_types.Rows)
			{
				int id_table = (int)Utils.GetInt(row, "ID_TABLE");
				string table_name = Utils.GetString(row, "DOC_NAME");

				OtrDataSet.OWNER_TRANS_RULE_2_CONTRACTORRow owt2c = null;

				// Finds the stored rule for this document type by ID_TABLE; the first match wins.
				foreach (OtrDataSet.OWNER_TRANS_RULE_2_CONTRACTORRow check_row in otrDataSet.OWNER_TRANS_RULE_2_CONTRACTOR)
				{
					if (check_row.ID_TABLE == id_table)
					{
						owt2c = check_row;
						break;
					}
				}
				
				if (owt2c == null)
				{
					Guid new_id = Guid.NewGuid();
					// A missing rule is added as a new row with both flags false, so it starts as
					// "no transfer" and appears as an added row in the dataset.
					owt2c = otrDataSet.OWNER_TRANS_RULE_2_CONTRACTOR.AddOWNER_TRANS_RULE_2_CONTRACTORRow(
						new_id, NodeFrom.Id, NodeTo.Id, (short)id_table, false, false);
					
					// The column is added only when first needed and is filled only on rows
					// created here.
					if (!otrDataSet.OWNER_TRANS_RULE_2_CONTRACTOR.Columns.Contains("TABLE_NAME"))
					{
						otrDataSet.OWNER_TRANS_RULE_2_CONTRACTOR.Columns.Add("TABLE_NAME", typeof(String));
					}
					owt2c["TABLE_NAME"] = table_name;
				}
				ListViewItem item = new System.Windows.Forms.ListViewItem(table_name);
				showTransferStatus(item, owt2c);
				item.Tag = owt2c;
				listViewTables.Items.Add(item);
			}
			// Runs over every rule row, including any loaded rows whose ID_TABLE matched no
			// document type, so all of them get their conditions cached.
			foreach (OtrDataSet.OWNER_TRANS_RULE_2_CONTRACTORRow owt2c in otrDataSet.OWNER_TRANS_RULE_2_CONTRACTOR)
			{
				fillAvailableOtrForObjectType(owt2c);
			}
			
			// Must be set before the selection below, because setTable returns early until this
			// flag is true.
			fInitialized = true;

			if (listViewTables.Items.Count >= 1)
			{
				listViewTables.Items[0].Selected = true;
				// Called directly as well, so the panel is filled even if selecting the first item
				// leaves the binding position unchanged and no CurrentChanged follows.
				setTable();
			}
		}
		
		private void showTransferStatus(ListViewItem item, OtrDataSet.OWNER_TRANS_RULE_2_CONTRACTORRow row)
		{
			// Three states: TRANS false gives the first text; TRANS with TRANS_ABS gives the
			// second; TRANS without TRANS_ABS gives the third.
			String transferStatus = "Нет";
			
			if (row.TRANS)
			{
				if (row.TRANS_ABS)
				{
					transferStatus = "Безусловно";
				}
				else
				{
					transferStatus = "По условиям";
				}
			}
			
			// A fresh item has only its text subitem, so the status column is added once and later
			// just overwritten.
			if (item.SubItems.Count == 1)
			{
				item.SubItems.Add(transferStatus);
			}
			else
			{
				item.SubItems[1].Text = transferStatus;
			}
		}

		private void fillAvailableOtrForObjectType(OtrDataSet.OWNER_TRANS_RULE_2_CONTRACTORRow otr2cRow)
		{
			string sql = @"EXEC PL_OWNER_TRANS_RULE NULL, @ID_TABLE";
			System.Data.SqlClient.SqlDataAdapter adapter = new System.Data.SqlClient.SqlDataAdapter(sql, Connection);
			adapter.SelectCommand.Parameters.AddWithValue("@ID_TABLE", otr2cRow.ID_TABLE);
			OtrDataSet.OWNER_TRANS_RULEDataTable tempTable = new OtrDataSet.OWNER_TRANS_RULEDataTable();
			adapter.Fill(tempTable);
			// Conditions from all document types share one table, so the per-table id list below
			// is what keeps each type's conditions apart.
			otrDataSet.OWNER_TRANS_RULE.Merge(tempTable);

			List<Guid> owt_ids = new List<Guid>();
			foreach (OtrDataSet.OWNER_TRANS_RULERow owt_row in tempTable)
			{
				owt_ids.Add(owt_row.ID_OWNER_TRANS_RULE);
			}
			// Caches which condition ids belong to this ID_TABLE; setTable checks this key to
			// decide whether to load again.
			fExpressionsForTable.Add((int)otr2cRow.ID_TABLE, owt_ids);
			{
				string sql2 = @"EXEC PL_OWNER_TRANS_RULE_2_CONTRACTOR_EXT @ID_OWNER_TRANS_RULE_2_CONTRACTOR";
				{
					System.Data.SqlClient.SqlDataAdapter adapter2 = new System.Data.SqlClient.SqlDataAdapter(sql2, Connection);
					adapter2.SelectCommand.Parameters.AddWithValue("@ID_OWNER_TRANS_RULE_2_CONTRACTOR", otr2cRow.ID_OWNER_TRANS_RULE_2_CONTRACTOR);
					// Loads the condition links already chosen for this rule row; setTable reads
					// them to set the checkboxes.
					adapter2.Fill(otrDataSet.OWNER_TRANS_RULE_2_CONTRACTOR_EXT);
				}
			}
		}
		
		private bool fInitialized = false;
		/// <summary>
		/// Maps ID_TABLE to the ids of the conditions available for it, filled by
		/// fillAvailableOtrForObjectType.
		/// </summary>
		private Dictionary<int, List<Guid>> fExpressionsForTable = new Dictionary<int, List<Guid>>();

		private void resetTable()
		{
			groupBoxTransfer.Enabled = false;
			listViewExpressions.Items.Clear();
			// Raises the radio handler, but with no current row it only disables the condition
			// list.
			radioButtonNoTransfer.Checked = true;
		}

		private void setTable()
		{
			if (!fInitialized)
			{
				return;
			}
			
			// Read-only mode leaves the whole transfer group disabled while still showing the
			// row's state.
			groupBoxTransfer.Enabled = !ReadOnly;
			listViewExpressions.Items.Clear();
			if (!fExpressionsForTable.ContainsKey((int)CurrentTableRow.ID_TABLE))
			{
				fillAvailableOtrForObjectType(CurrentTableRow);
			}
			foreach (OtrDataSet.OWNER_TRANS_RULERow owt in otrDataSet.OWNER_TRANS_RULE)
			{
				// Only conditions cached for the current ID_TABLE are listed; each is checked when
				// a link row exists for this rule and condition.
				if (fExpressionsForTable[(int)CurrentTableRow.ID_TABLE].Contains(owt.ID_OWNER_TRANS_RULE))
				{
					ListViewItem item = new System.Windows.Forms.ListViewItem(owt.NAME);
					item.Tag = owt.ID_OWNER_TRANS_RULE;
					item.Checked = (otrDataSet.OWNER_TRANS_RULE_2_CONTRACTOR_EXT.FindByID_OWNER_TRANS_RULE_2_CONTRACTORID_OWNER_TRANS_RULE(
						CurrentTableRow.ID_OWNER_TRANS_RULE_2_CONTRACTOR, owt.ID_OWNER_TRANS_RULE) != null);
					listViewExpressions.Items.Add(item);
				}
			}

			// Radio choice mirrors showTransferStatus. For example, TRANS true and TRANS_ABS false
			// falls through to the by-conditions button.
			if (!CurrentTableRow.TRANS)
			{
				radioButtonNoTransfer.Checked = true;
				return;
			}

			if (CurrentTableRow.TRANS && CurrentTableRow.TRANS_ABS)
			{
				radioButtonAbsTransfer.Checked = true;
				return;
			}

			radioButtonTransferByExpressions.Checked = true;
		}

		private void radioButtonTransfer_CheckedChanged(object sender, System.EventArgs e)
		{
			// Fires for both the button being unchecked and the one being checked. Because it
			// reads all buttons, either call leaves the same result.
			listViewExpressions.Enabled = radioButtonTransferByExpressions.Checked;

			if (CurrentTableRow == null)
			{
				return;
			}
			
			// Choosing unconditional transfer, for example, sets TRANS true and TRANS_ABS true;
			// choosing by conditions sets TRANS true and TRANS_ABS false.
			if (radioButtonNoTransfer.Checked)
			{
				CurrentTableRow.TRANS = false;
				CurrentTableRow.TRANS_ABS = false;
			}
			else
			{
				CurrentTableRow.TRANS = true;
				CurrentTableRow.TRANS_ABS = radioButtonAbsTransfer.Checked;
			}
			
			if (listViewTables.SelectedItems.Count > 0)
			{
				// Keeps the status column in step with the flags just written.
				showTransferStatus(listViewTables.SelectedItems[0], CurrentTableRow);
			}
		}

		public OtrDataSet.OWNER_TRANS_RULE_2_CONTRACTORRow CurrentTableRow
		{
			get
			{
				int pos = BindingContext[otrDataSet, "OWNER_TRANS_RULE_2_CONTRACTOR"].Position;
				if (pos == -1)
				{
					return null;
				}

				// The binding manager hands out a DataRowView, so the typed row is reached through
				// its Row.
				return ((DataRowView)BindingContext[otrDataSet, "OWNER_TRANS_RULE_2_CONTRACTOR"].Current).Row as OtrDataSet.OWNER_TRANS_RULE_2_CONTRACTORRow;
			}
		}

		private void listViewExpressions_ItemChecked(object sender, System.Windows.Forms.ItemCheckedEventArgs e)
		{
			Guid owt_id = (Guid)e.Item.Tag;
            // Looks up the link between the current rule row and the toggled condition to decide
            // whether to add or remove it.
            OtrDataSet.OWNER_TRANS_RULE_2_CONTRACTOR_EXTRow owt2c_ext = otrDataSet.OWNER_TRANS_RULE_2_CONTRACTOR_EXT.FindByID_OWNER_TRANS_RULE_2_CONTRACTORID_OWNER_TRANS_RULE(
                CurrentTableRow.ID_OWNER_TRANS_RULE_2_CONTRACTOR, owt_id);
			if (e.Item.Checked)
			{
				if (owt2c_ext == null)
				{
                    // A check adds a link only if none exists, so a repeated check adds no
                    // duplicate.
                    otrDataSet.OWNER_TRANS_RULE_2_CONTRACTOR_EXT.AddOWNER_TRANS_RULE_2_CONTRACTOR_EXTRow(
						CurrentTableRow, otrDataSet.OWNER_TRANS_RULE.FindByID_OWNER_TRANS_RULE(owt_id));
				}
			}
			else
			{
				if (owt2c_ext != null)
				{
					// An uncheck marks the existing link deleted in the dataset.
					owt2c_ext.Delete();
				}
			}
		}

		private void listViewTables_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (listViewTables.SelectedItems.Count == 1)
			{
				// The item's Tag holds its rule row; its index in the table becomes the binding
				// position.
				BindingContext[otrDataSet, "OWNER_TRANS_RULE_2_CONTRACTOR"].Position = otrDataSet.OWNER_TRANS_RULE_2_CONTRACTOR.Rows.IndexOf((OtrDataSet.OWNER_TRANS_RULE_2_CONTRACTORRow)(listViewTables.SelectedItems[0].Tag));
			}
			else
			{
				// MultiSelect is off, so any count other than one means nothing is selected; -1
				// clears the current row.
				BindingContext[otrDataSet, "OWNER_TRANS_RULE_2_CONTRACTOR"].Position = -1;
			}
		}

		/// <summary>
		/// Orders list items by the text of one subitem column, with the result negated for
		/// descending order.
		/// </summary>
		private class ListViewSorter : System.Collections.IComparer
		{
		    private int fIndex = -1;
		    
		    private bool fAscending = true;
		    
		    public ListViewSorter(int columnIndex, bool asc)
		    {
		        fIndex = columnIndex;
		        fAscending = asc;
		    }

		    public int Compare(object x, object y)
		    {
		        System.Windows.Forms.ListViewItem item1 = (System.Windows.Forms.ListViewItem)x;
		        System.Windows.Forms.ListViewItem item2 = (System.Windows.Forms.ListViewItem)y;

		        // Plain string comparison of the column text, so status texts sort alphabetically
		        // rather than by meaning.
		        int result = item1.SubItems[fIndex].Text.CompareTo(item2.SubItems[fIndex].Text);
		        if (fAscending)
		        {
		            return result;
		        }
		        else
		        {
		            return -result;
		        }
		    }
		}


		private void listViewTables_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			// Toggles the direction on each click. The first click from no sorting gives
			// ascending, whichever column was clicked.
			if (listViewTables.Sorting != System.Windows.Forms.SortOrder.Ascending)
			{
				listViewTables.Sorting = System.Windows.Forms.SortOrder.Ascending;
			}
			else
			{
				listViewTables.Sorting = System.Windows.Forms.SortOrder.Descending;
			}
			listViewTables.ListViewItemSorter = new ListViewSorter(e.Column, listViewTables.Sorting == System.Windows.Forms.SortOrder.Ascending);
			listViewTables.Sort();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		private System.ComponentModel.IContainer components = null;
		private ContractorInfoPanel contractorInfoPanelFrom;
		private ContractorInfoPanel contractorInfoPanelTo;
		private GroupBox groupBoxTransfer;
		private RadioButton radioButtonNoTransfer;
		private RadioButton radioButtonAbsTransfer;
		private RadioButton radioButtonTransferByExpressions;
		private ListView listViewExpressions;
		private ColumnHeader columnHeader1;
		public OtrDataSet otrDataSet;
		private ListView listViewTables;
		private ColumnHeader columnHeader2;
		private ColumnHeader columnHeader3;

		private void InitializeComponent()
		{
			groupBoxTransfer = new GroupBox();
			listViewExpressions = new ListView();
			columnHeader1 = new ColumnHeader();
			radioButtonNoTransfer = new RadioButton();
			radioButtonAbsTransfer = new RadioButton();
			radioButtonTransferByExpressions = new RadioButton();
			otrDataSet = new OtrDataSet();
			listViewTables = new ListView();
			columnHeader2 = new ColumnHeader();
			columnHeader3 = new ColumnHeader();
			contractorInfoPanelTo = new ContractorInfoPanel();
			contractorInfoPanelFrom = new ContractorInfoPanel();
			groupBoxTransfer.SuspendLayout();
			((ISupportInitialize)otrDataSet).BeginInit();
			SuspendLayout();

			groupBoxTransfer.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			groupBoxTransfer.Controls.Add(listViewExpressions);
			groupBoxTransfer.Controls.Add(radioButtonNoTransfer);
			groupBoxTransfer.Controls.Add(radioButtonAbsTransfer);
			groupBoxTransfer.Controls.Add(radioButtonTransferByExpressions);
			groupBoxTransfer.Enabled = false;
			groupBoxTransfer.Location = new Point(340, 111);
			groupBoxTransfer.Name = "groupBoxTransfer";
			groupBoxTransfer.Size = new Size(477, 382);
			groupBoxTransfer.TabIndex = 5;
			groupBoxTransfer.TabStop = false;
			groupBoxTransfer.Text = "Передача прав владельца";

			listViewExpressions.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			listViewExpressions.CheckBoxes = true;
			listViewExpressions.Columns.AddRange(new ColumnHeader[] { columnHeader1 });
			listViewExpressions.Enabled = false;
			listViewExpressions.GridLines = true;
			listViewExpressions.HeaderStyle = ColumnHeaderStyle.Nonclickable;
			listViewExpressions.Location = new Point(44, 99);
			listViewExpressions.Name = "listViewExpressions";
			listViewExpressions.Size = new Size(427, 277);
			listViewExpressions.TabIndex = 3;
			listViewExpressions.UseCompatibleStateImageBehavior = false;
			listViewExpressions.View = View.Details;
			listViewExpressions.ItemChecked += new ItemCheckedEventHandler(listViewExpressions_ItemChecked);

			columnHeader1.Text = "Название условия";
			columnHeader1.Width = 382;

			radioButtonNoTransfer.AutoSize = true;
			radioButtonNoTransfer.Checked = true;
			radioButtonNoTransfer.Location = new Point(29, 30);
			radioButtonNoTransfer.Name = "radioButtonNoTransfer";
			radioButtonNoTransfer.Size = new Size(101, 17);
			radioButtonNoTransfer.TabIndex = 0;
			radioButtonNoTransfer.TabStop = true;
			radioButtonNoTransfer.Text = "Не передавать";
			radioButtonNoTransfer.UseVisualStyleBackColor = true;
			radioButtonNoTransfer.CheckedChanged += new EventHandler(radioButtonTransfer_CheckedChanged);

			radioButtonAbsTransfer.AutoSize = true;
			radioButtonAbsTransfer.Location = new Point(29, 53);
			radioButtonAbsTransfer.Name = "radioButtonAbsTransfer";
			radioButtonAbsTransfer.Size = new Size(148, 17);
			radioButtonAbsTransfer.TabIndex = 1;
			radioButtonAbsTransfer.Text = "Передавать безусловно";
			radioButtonAbsTransfer.UseVisualStyleBackColor = true;
			radioButtonAbsTransfer.CheckedChanged += new EventHandler(radioButtonTransfer_CheckedChanged);

			radioButtonTransferByExpressions.AutoSize = true;
			radioButtonTransferByExpressions.Location = new Point(29, 76);
			radioButtonTransferByExpressions.Name = "radioButtonTransferByExpressions";
			radioButtonTransferByExpressions.Size = new Size(163, 17);
			radioButtonTransferByExpressions.TabIndex = 2;
			radioButtonTransferByExpressions.Text = "Выбрать условия передачи";
			radioButtonTransferByExpressions.UseVisualStyleBackColor = true;
			radioButtonTransferByExpressions.CheckedChanged += new EventHandler(radioButtonTransfer_CheckedChanged);

			otrDataSet.DataSetName = "OtrDataSet";
			otrDataSet.SchemaSerializationMode = SchemaSerializationMode.IncludeSchema;

			listViewTables.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			listViewTables.Columns.AddRange(new ColumnHeader[] { columnHeader2, columnHeader3 });
			listViewTables.FullRowSelect = true;
			listViewTables.GridLines = true;
			listViewTables.HideSelection = false;
			listViewTables.Location = new Point(3, 111);
			listViewTables.MultiSelect = false;
			listViewTables.Name = "listViewTables";
			listViewTables.Size = new Size(331, 382);
			listViewTables.TabIndex = 4;
			listViewTables.UseCompatibleStateImageBehavior = false;
			listViewTables.View = View.Details;
			listViewTables.SelectedIndexChanged += new EventHandler(listViewTables_SelectedIndexChanged);
			listViewTables.ColumnClick += new ColumnClickEventHandler(listViewTables_ColumnClick);

			columnHeader2.Text = "Тип объекта";
			columnHeader2.Width = 197;

			columnHeader3.Text = "Передача прав";
			columnHeader3.Width = 94;

			contractorInfoPanelTo.Location = new Point(413, 3);
			contractorInfoPanelTo.Name = "contractorInfoPanelTo";
			contractorInfoPanelTo.Size = new Size(404, 102);
			contractorInfoPanelTo.TabIndex = 1;

			contractorInfoPanelFrom.Location = new Point(3, 3);
			contractorInfoPanelFrom.Name = "contractorInfoPanelFrom";
			contractorInfoPanelFrom.Size = new Size(404, 102);
			contractorInfoPanelFrom.TabIndex = 0;

			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(listViewTables);
			Controls.Add(groupBoxTransfer);
			Controls.Add(contractorInfoPanelTo);
			Controls.Add(contractorInfoPanelFrom);
			Name = "TransRulesEditor";
			Size = new Size(823, 496);
			groupBoxTransfer.ResumeLayout(false);
			groupBoxTransfer.PerformLayout();
			((ISupportInitialize)otrDataSet).EndInit();
			ResumeLayout(false);
		}
	}
}

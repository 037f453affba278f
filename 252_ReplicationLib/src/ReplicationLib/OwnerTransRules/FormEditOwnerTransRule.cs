/*
 * Edits the owner transfer condition at the current binding position of
 * otrDataSet.OWNER_TRANS_RULE. The name, SQL and description text boxes are bound to the row. A
 * checked list of document types adds or deletes OWNER_TRANS_RULE_TABLE links as boxes change.
 * Reading CurrentRow loads a stored rule's links (and, with FillUsages, its uses) from Connection
 * once per rule id. OnLoad relies on that load to check the right boxes. OK commits the bound
 * edits only when a name is given.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.MetaData.Core;
using ReplicationLib.OwnerTransRules.OtrDataSetTableAdapters;

namespace ReplicationLib.OwnerTransRules
{
	/// <summary>
	/// Editor of one owner transfer condition: its name, the SQL filter added to the transfer
	/// (over the object's alias TOBJ) and the document types it applies to. The caller fills
	/// otrDataSet.OWNER_TRANS_RULE and makes its row current; the document types of the current
	/// rule (and, with FillUsages, where it is chosen) are read from Connection on first use.
	/// </summary>
	public class FormEditOwnerTransRule : Form
	{
		public OtrDataSet otrDataSet;

		/// <summary>
		/// Ids of rules whose details are already in the data set, so moving back to a rule does
		/// not read it again.
		/// </summary>
		private readonly HashSet<Guid> fLoadedRules = new HashSet<Guid>();
		/// <summary>
		/// Set while the list is being filled, so the ItemCheck handler ignores checks set by the
		/// fill itself.
		/// </summary>
		private bool fFillingTypes;

		private TableLayoutPanel tlpFields;
		private TextBox textBoxName;
		private TextBox textBoxSql;
		private TextBox textBoxDescription;
		private CheckedListBox checkedListBoxTables;
		private Panel panelButtons;
		private Button buttonOK;
		private Button buttonCancel;

		public FormEditOwnerTransRule()
		{
			InitializeComponent();
		}

		public SqlConnection Connection { get; set; }

		/// <summary>
		/// Also read the rule's uses by node pairs (OWNER_TRANS_RULE_2_CONTRACTOR_EXT).
		/// </summary>
		public bool FillUsages { get; set; }

		/// <summary>
		/// The rule at the binding position (null when there is none); its document types (and
		/// uses) are loaded with it.
		/// </summary>
		public OtrDataSet.OWNER_TRANS_RULERow CurrentRow
		{
			get
			{
				BindingManagerBase manager = BindingContext[otrDataSet, "OWNER_TRANS_RULE"];
				// An empty table gives Count 0 and Position -1; both mean there is no current
				// rule.
				if (manager.Position < 0 || manager.Count == 0)
					return null;
				// The binding goes through the DataSet's table, so Current is a DataRowView over
				// the typed row.
				OtrDataSet.OWNER_TRANS_RULERow row = ((DataRowView)manager.Current).Row as OtrDataSet.OWNER_TRANS_RULERow;
				if (row != null)
					LoadRuleDetails(row);
				return row;
			}
		}

		/// <summary>
		/// A stored rule's details are read once; a new rule has none yet.
		/// </summary>
		private void LoadRuleDetails(OtrDataSet.OWNER_TRANS_RULERow row)
		{
			// RowState is tested before the id is read, so a deleted row returns before its field
			// is touched; an added row is not in the database yet.
			if (row.RowState == DataRowState.Added || row.RowState == DataRowState.Deleted || fLoadedRules.Contains(row.ID_OWNER_TRANS_RULE))
				return;
			fLoadedRules.Add(row.ID_OWNER_TRANS_RULE);

			OWNER_TRANS_RULE_TABLETableAdapter tableAdapter = new OWNER_TRANS_RULE_TABLETableAdapter();
			tableAdapter.Connection = Connection;
			tableAdapter.FillByIdOwnerTransRule(otrDataSet.OWNER_TRANS_RULE_TABLE, row.ID_OWNER_TRANS_RULE);

			if (FillUsages)
			{
				OWNER_TRANS_RULE_2_CONTRACTOR_EXTTableAdapter extAdapter = new OWNER_TRANS_RULE_2_CONTRACTOR_EXTTableAdapter();
				extAdapter.Connection = Connection;
				extAdapter.FillByIdOwnerTransRule(otrDataSet.OWNER_TRANS_RULE_2_CONTRACTOR_EXT, row.ID_OWNER_TRANS_RULE);
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Read before FillDocumentTypes, because this getter loads the rule's links that
			// decide which boxes start checked.
			OtrDataSet.OWNER_TRANS_RULERow rule = CurrentRow;

			textBoxName.DataBindings.Add("Text", otrDataSet, "OWNER_TRANS_RULE.NAME");
			textBoxSql.DataBindings.Add("Text", otrDataSet, "OWNER_TRANS_RULE.SQLTEXT");
			textBoxDescription.DataBindings.Add("Text", otrDataSet, "OWNER_TRANS_RULE.DESCRIPTION");

			DataTable docTypes = new DataTable();
			using (SqlDataAdapter adapter = new SqlDataAdapter("SELECT * FROM MV_REPLICATION_DOCUMENT_TYPE ORDER BY DOC_NAME", Connection))
			{
				adapter.Fill(docTypes);
			}
			FillDocumentTypes(rule, docTypes);
		}

		/// <summary>
		/// One line per document type (ID_TABLE, DOC_NAME), checked where the rule applies.
		/// </summary>
		public void FillDocumentTypes(OtrDataSet.OWNER_TRANS_RULERow rule, DataTable docTypes)
		{
			fFillingTypes = true;
			try
			{
				checkedListBoxTables.Items.Clear();
				foreach (DataRow row in docTypes.Rows)
				{
					DocumentTypeItem item = new DocumentTypeItem((short)Utils.GetInt(row, "ID_TABLE"), Utils.GetString(row, "DOC_NAME"));
					// With no current rule every type starts unchecked; otherwise a type is
					// checked when a link with the rule id and ID_TABLE exists.
					bool applies = rule != null && otrDataSet.OWNER_TRANS_RULE_TABLE.FindByID_OWNER_TRANS_RULEID_TABLE(rule.ID_OWNER_TRANS_RULE, item.IdTable) != null;
					checkedListBoxTables.Items.Add(item, applies);
				}
			}
			finally
			{
				fFillingTypes = false;
			}
		}

		/// <summary>
		/// Checking a type adds the rule's link to it, unchecking removes the link.
		/// </summary>
		private void checkedListBoxTables_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			OtrDataSet.OWNER_TRANS_RULERow rule = CurrentRow;
			// A check made without a current rule changes only the box, not the data set.
			if (fFillingTypes || rule == null)
				return;
			short idTable = ((DocumentTypeItem)checkedListBoxTables.Items[e.Index]).IdTable;
			OtrDataSet.OWNER_TRANS_RULE_TABLERow link = otrDataSet.OWNER_TRANS_RULE_TABLE.FindByID_OWNER_TRANS_RULEID_TABLE(rule.ID_OWNER_TRANS_RULE, idTable);
			// ItemCheck fires before the box changes, so the new state comes from e.NewValue, and
			// Indeterminate counts as unchecked. The existing-link test keeps at most one link per
			// rule and type; for example, checking an already linked type adds nothing.
			if (e.NewValue == CheckState.Checked && link == null)
				otrDataSet.OWNER_TRANS_RULE_TABLE.AddOWNER_TRANS_RULE_TABLERow(rule, idTable);
			else if (e.NewValue != CheckState.Checked && link != null)
				link.Delete();
		}

		/// <summary>
		/// A rule needs a name; the edits are put into the row before the form closes.
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			if (string.IsNullOrEmpty(textBoxName.Text.Trim()))
			{
				MessageBox.Show(this, "Не задано название условия", "Условие передачи прав", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				textBoxName.Focus();
				return;
			}
			// Pushes pending text box values into the row; Cancel closes through its DialogResult
			// without this commit.
			BindingContext[otrDataSet, "OWNER_TRANS_RULE"].EndCurrentEdit();
			DialogResult = DialogResult.OK;
		}

		private class DocumentTypeItem
		{
			public DocumentTypeItem(short idTable, string name)
			{
				IdTable = idTable;
				Name = name;
			}

			public short IdTable { get; private set; }

			private string Name { get; set; }

			/// <summary>
			/// The checked list shows the document type name through this.
			/// </summary>
			public override string ToString()
			{
				return Name;
			}
		}

		private Label AddLabel(string text)
		{
			Label label = new Label();
			label.AutoSize = true;
			label.Anchor = AnchorStyles.Left | AnchorStyles.Top;
			label.Text = text;
			tlpFields.Controls.Add(label);
			return label;
		}

		/// <summary>
		/// Each label is added right before its control, so the two-column panel places every
		/// caption to the left of its field, row by row.
		/// </summary>
		private void InitializeComponent()
		{
			otrDataSet = new OtrDataSet();
			tlpFields = new TableLayoutPanel();
			textBoxName = new TextBox();
			textBoxSql = new TextBox();
			textBoxDescription = new TextBox();
			checkedListBoxTables = new CheckedListBox();
			panelButtons = new Panel();
			buttonOK = new Button();
			buttonCancel = new Button();
			SuspendLayout();

			tlpFields.ColumnCount = 2;
			tlpFields.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 130F));
			tlpFields.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			tlpFields.RowCount = 4;
			tlpFields.RowStyles.Add(new RowStyle(SizeType.AutoSize));
			tlpFields.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
			tlpFields.RowStyles.Add(new RowStyle(SizeType.AutoSize));
			tlpFields.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
			tlpFields.Dock = DockStyle.Fill;
			tlpFields.Padding = new Padding(6);

			textBoxName.Dock = DockStyle.Fill;
			textBoxSql.Dock = DockStyle.Fill;
			textBoxSql.Multiline = true;
			textBoxSql.ScrollBars = ScrollBars.Both;
			textBoxSql.Font = new Font(FontFamily.GenericMonospace, 9F);
			textBoxDescription.Dock = DockStyle.Fill;
			checkedListBoxTables.Dock = DockStyle.Fill;
			checkedListBoxTables.CheckOnClick = true;
			checkedListBoxTables.IntegralHeight = false;
			checkedListBoxTables.ItemCheck += checkedListBoxTables_ItemCheck;

			AddLabel("Название:");
			tlpFields.Controls.Add(textBoxName);
			AddLabel("Условие (SQL, объект TOBJ):");
			tlpFields.Controls.Add(textBoxSql);
			AddLabel("Описание:");
			tlpFields.Controls.Add(textBoxDescription);
			AddLabel("Типы объектов:");
			tlpFields.Controls.Add(checkedListBoxTables);

			buttonOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			buttonOK.Location = new Point(434, 4);
			buttonOK.Size = new Size(75, 23);
			buttonOK.Text = "ОК";
			buttonOK.Click += buttonOK_Click;

			buttonCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.Location = new Point(515, 4);
			buttonCancel.Size = new Size(75, 23);
			buttonCancel.Text = "Отмена";

			panelButtons.Dock = DockStyle.Bottom;
			panelButtons.Height = 32;
			panelButtons.Controls.Add(buttonOK);
			panelButtons.Controls.Add(buttonCancel);

			AcceptButton = buttonOK;
			CancelButton = buttonCancel;
			ClientSize = new Size(593, 460);
			Controls.Add(tlpFields);
			Controls.Add(panelButtons);
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Условие передачи прав владельца";
			ResumeLayout(false);
		}
	}
}

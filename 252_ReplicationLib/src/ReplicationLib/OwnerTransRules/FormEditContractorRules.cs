/*
 * Dialog holding two TransRulesEditor tabs for a pair of nodes: the first edits rules from self to
 * the other node, the second the reverse. Set Connection, then call InitEditors, then show the
 * form. Afterwards DataSetFrom and DataSetTo hand out the editors' data sets.
 */
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

namespace ReplicationLib.OwnerTransRules
{
	/// <summary>
	/// The owner transfer rules between this database's node and another node, both ways: from
	/// this node to the other (DataSetFrom) and back (DataSetTo). A read-only form cannot be
	/// confirmed, so nothing is saved.
	/// </summary>
	public class FormEditContractorRules : Form
	{
		private TabControl tabControl;
		private TabPage tabPageFrom;
		private TabPage tabPageTo;
		private TransRulesEditor transRulesEditorFrom;
		private TransRulesEditor transRulesEditorTo;
		private Panel panelButtons;
		private Button buttonOK;
		private Button buttonCancel;
		private bool fReadOnly;

		public FormEditContractorRules()
		{
			InitializeComponent();
		}

		public SqlConnection Connection { get; set; }

		public bool ReadOnly
		{
			get { return fReadOnly; }
			set
			{
				fReadOnly = value;
				transRulesEditorFrom.ReadOnly = value;
				transRulesEditorTo.ReadOnly = value;
				buttonOK.Enabled = !value;
			}
		}

		/// <summary>
		/// Rules from self to node.
		/// </summary>
		public OtrDataSet DataSetFrom
		{
			get { return transRulesEditorFrom.otrDataSet; }
		}

		/// <summary>
		/// Rules from node to self.
		/// </summary>
		public OtrDataSet DataSetTo
		{
			get { return transRulesEditorTo.otrDataSet; }
		}

		public void InitEditors(ReplicationNodeDescription self, ReplicationNodeDescription node)
		{
			Text = "Правила передачи прав владельца: " + node.ContractorName;
			// Connection is copied into the editors here, so it must be set before this call; a
			// later change does not reach them.
			transRulesEditorFrom.Connection = Connection;
			transRulesEditorFrom.InitEditor(self, node);
			transRulesEditorTo.Connection = Connection;
			// The same editor type with the nodes swapped gives the reverse direction.
			transRulesEditorTo.InitEditor(node, self);
		}

		private void InitializeComponent()
		{
			tabControl = new TabControl();
			tabPageFrom = new TabPage();
			tabPageTo = new TabPage();
			transRulesEditorFrom = new TransRulesEditor();
			transRulesEditorTo = new TransRulesEditor();
			panelButtons = new Panel();
			buttonOK = new Button();
			buttonCancel = new Button();
			SuspendLayout();

			transRulesEditorFrom.Dock = DockStyle.Fill;
			transRulesEditorTo.Dock = DockStyle.Fill;
			tabPageFrom.Text = "Передача прав участнику";
			tabPageFrom.Controls.Add(transRulesEditorFrom);
			tabPageTo.Text = "Передача прав от участника";
			tabPageTo.Controls.Add(transRulesEditorTo);
			tabControl.Dock = DockStyle.Fill;
			tabControl.TabPages.Add(tabPageFrom);
			tabControl.TabPages.Add(tabPageTo);

			buttonOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			buttonOK.DialogResult = DialogResult.OK;
			buttonOK.Location = new Point(670, 4);
			buttonOK.Size = new Size(75, 23);
			buttonOK.Text = "ОК";

			buttonCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.Location = new Point(751, 4);
			buttonCancel.Size = new Size(75, 23);
			buttonCancel.Text = "Отмена";

			panelButtons.Dock = DockStyle.Bottom;
			panelButtons.Height = 32;
			panelButtons.Controls.Add(buttonOK);
			panelButtons.Controls.Add(buttonCancel);

			CancelButton = buttonCancel;
			ClientSize = new Size(831, 560);
			Controls.Add(tabControl);
			Controls.Add(panelButtons);
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ResumeLayout(false);
		}
	}
}

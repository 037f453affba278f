/*
 * Dialog collecting a contractor and a set of document types for a checksum request. Init sets the
 * contractor picker and fills the checked list from DOC_CHECKSUM_BL.LoadDocTypes through
 * SetDocTypes. Callers read Contractor, SelectedDocTypes and AllSelected after the buttons'
 * DialogResult closes the form. The all-types checkbox only pushes its state onto every item;
 * checking items one by one never changes it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Client.DictionaryControl;
using ReplicationShared.Exchangers.DbRevision;

namespace ralraRex.DbRevision.Client
{
	/// <summary>
	/// Выбор контрагента и типов документов для контрольных сумм.
	/// </summary>
	public class DocTypeSelectForm : Form
	{
		private ucContractorSelect ucContractor;
		private CheckBox cbAll;
		private CheckedListBox clbDocTypes;
		private Button bOk;
		private Button bCancel;

		public DocTypeSelectForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Заполняет список типов документов базы и ставит контрагента.
		/// </summary>
		public void Init(long idContractor)
		{
			ucContractor.IdContractor = idContractor;
			SetDocTypes(new DOC_CHECKSUM_BL().LoadDocTypes());
		}

		internal void SetDocTypes(List<DOC_CHECKSUM_DOC_TYPE> docTypes)
		{
			// Clearing first makes repeated calls replace the list rather than append to it; check
			// marks go with the old items.
			clbDocTypes.Items.Clear();
			foreach (DOC_CHECKSUM_DOC_TYPE docType in docTypes)
				clbDocTypes.Items.Add(docType);
		}

		/// <summary>
		/// Отмеченные типы; при записи отмечаются типы из списка (сравнение по типу документа).
		/// </summary>
		public List<DOC_CHECKSUM_DOC_TYPE> SelectedDocTypes
		{
			get
			{
				List<DOC_CHECKSUM_DOC_TYPE> result = new List<DOC_CHECKSUM_DOC_TYPE>();
				foreach (DOC_CHECKSUM_DOC_TYPE docType in clbDocTypes.CheckedItems)
					result.Add(docType);
				return result;
			}
			set
			{
				// Matching uses List.Contains, so DOC_CHECKSUM_DOC_TYPE equality decides which
				// items get checked; a null value unchecks everything.
				for (int i = 0; i < clbDocTypes.Items.Count; i++)
					clbDocTypes.SetItemChecked(i, value != null && value.Contains((DOC_CHECKSUM_DOC_TYPE)clbDocTypes.Items[i]));
			}
		}

		/// <summary>
		/// Выбранный контрагент; null, если не выбран.
		/// </summary>
		public CONTRACTOR Contractor
		{
			get
			{
				// An IdContractor of 0 counts as no selection; otherwise a new CONTRACTOR is built
				// holding only the id and name.
				if (ucContractor.IdContractor == 0)
					return null;
				CONTRACTOR contractor = new CONTRACTOR();
				contractor.ID_CONTRACTOR = ucContractor.IdContractor;
				contractor.NAME = ucContractor.ContractorName;
				return contractor;
			}
		}

		/// <summary>
		/// Отмечены все типы документов.
		/// </summary>
		public bool AllSelected
		{
			// An empty list gives false, even though zero of zero items are checked.
			get { return clbDocTypes.Items.Count > 0 && clbDocTypes.CheckedItems.Count == clbDocTypes.Items.Count; }
		}

		private void cbAll_CheckedChanged(object sender, EventArgs e)
		{
			for (int i = 0; i < clbDocTypes.Items.Count; i++)
				clbDocTypes.SetItemChecked(i, cbAll.Checked);
		}

		private void InitializeComponent()
		{
			this.ucContractor = new ucContractorSelect();
			this.cbAll = new CheckBox();
			this.clbDocTypes = new CheckedListBox();
			this.bOk = new Button();
			this.bCancel = new Button();
			this.SuspendLayout();
			// 
			// ucContractor
			// 
			this.ucContractor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.ucContractor.Location = new Point(12, 12);
			this.ucContractor.Name = "ucContractor";
			this.ucContractor.Size = new Size(360, 21);
			this.ucContractor.TabIndex = 0;
			// 
			// cbAll
			// 
			this.cbAll.AutoSize = true;
			this.cbAll.Location = new Point(12, 42);
			this.cbAll.Name = "cbAll";
			this.cbAll.TabIndex = 1;
			this.cbAll.Text = "Все типы документов";
			this.cbAll.CheckedChanged += new EventHandler(this.cbAll_CheckedChanged);
			// 
			// clbDocTypes
			// 
			this.clbDocTypes.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.clbDocTypes.CheckOnClick = true;
			this.clbDocTypes.DisplayMember = "DOC_TYPE_NAME";
			this.clbDocTypes.Location = new Point(12, 66);
			this.clbDocTypes.Name = "clbDocTypes";
			this.clbDocTypes.Size = new Size(360, 214);
			this.clbDocTypes.TabIndex = 2;
			// 
			// bOk
			// 
			this.bOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.bOk.DialogResult = DialogResult.OK;
			this.bOk.Location = new Point(216, 290);
			this.bOk.Name = "bOk";
			this.bOk.Size = new Size(75, 23);
			this.bOk.TabIndex = 3;
			this.bOk.Text = "OK";
			// 
			// bCancel
			// 
			this.bCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.bCancel.DialogResult = DialogResult.Cancel;
			this.bCancel.Location = new Point(297, 290);
			this.bCancel.Name = "bCancel";
			this.bCancel.Size = new Size(75, 23);
			this.bCancel.TabIndex = 4;
			this.bCancel.Text = "Отмена";
			// 
			// DocTypeSelectForm
			// 
			this.AcceptButton = this.bOk;
			this.CancelButton = this.bCancel;
			this.ClientSize = new Size(384, 325);
			this.Controls.Add(this.ucContractor);
			this.Controls.Add(this.cbAll);
			this.Controls.Add(this.clbDocTypes);
			this.Controls.Add(this.bOk);
			this.Controls.Add(this.bCancel);
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.Name = "DocTypeSelectForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Параметры запроса контрольных сумм документов";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}

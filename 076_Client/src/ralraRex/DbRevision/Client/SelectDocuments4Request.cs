/*
 * Dialog that holds candidate documents for all contractors and shows only those whose
 * ID_CONTRACTOR_LOCAL matches the picked contractor. Init stores the list and contractor, changing
 * the contractor re-filters the grid through ShowDocs, and SelectedDocs returns the current
 * contractor's documents with SELECTED set.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.Dictionary.Client.DictionaryControl;
using ReplicationShared.Exchangers.DbRevision;

namespace ralraRex.DbRevision.Client
{
	/// <summary>
	/// Выбор контрагента и его документов (галочка SELECTED, пробел - для выделенных строк) для
	/// запроса или передачи.
	/// </summary>
	public class SelectDocuments4Request : Form
	{
		private ucContractorSelect ucContractor;
		private TabControl tcDocs;
		private GridTabPageSelect gtpDocs;
		private Button bOk;
		private Button bCancel;
		private List<DOC_CHECKSUM_DOC> docs = new List<DOC_CHECKSUM_DOC>();

		public SelectDocuments4Request()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Документы-кандидаты (всех контрагентов) и контрагент; в списке - документы выбранного
		/// контрагента.
		/// </summary>
		public void Init(List<DOC_CHECKSUM_DOC> docs, long idContractor)
		{
			// A null list becomes empty so the FindAll filters never meet null.
			this.docs = docs ?? new List<DOC_CHECKSUM_DOC>();
			// The -=/+= pair leaves exactly one handler, the one attached in InitializeComponent,
			// and keeps any change event raised by this assignment from running ShowDocs before
			// the explicit call below.
			ucContractor.OnValueChanged -= ucContractor_OnValueChanged;
			ucContractor.IdContractor = idContractor;
			ucContractor.OnValueChanged += ucContractor_OnValueChanged;
			ShowDocs();
		}

		public long IdContractor
		{
			get { return ucContractor.IdContractor; }
		}

		/// <summary>
		/// Отмеченные документы выбранного контрагента.
		/// </summary>
		public List<DOC_CHECKSUM_DOC> SelectedDocs
		{
			get { return ContractorDocs().FindAll(doc => doc.SELECTED); }
		}

		private List<DOC_CHECKSUM_DOC> ContractorDocs()
		{
			long idContractor = IdContractor;
			return docs.FindAll(doc => doc.ID_CONTRACTOR_LOCAL == idContractor);
		}

		private void ShowDocs()
		{
			gtpDocs.Grid.DataSource = ContractorDocs();
			gtpDocs.Grid.BindingSource.ResetBindings(false);
		}

		private void ucContractor_OnValueChanged(object sender, EventArgs e)
		{
			ShowDocs();
		}

		private void InitializeComponent()
		{
			this.ucContractor = new ucContractorSelect();
			this.tcDocs = new TabControl();
			this.gtpDocs = new GridTabPageSelect(string.Empty);
			this.bOk = new Button();
			this.bCancel = new Button();
			this.tcDocs.SuspendLayout();
			this.SuspendLayout();
			// 
			// ucContractor
			// 
			this.ucContractor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.ucContractor.Location = new Point(12, 12);
			this.ucContractor.Name = "ucContractor";
			this.ucContractor.Size = new Size(560, 21);
			this.ucContractor.TabIndex = 0;
			this.ucContractor.OnValueChanged += new EventHandler(this.ucContractor_OnValueChanged);
			// 
			// gtpDocs
			// 
			this.gtpDocs.Init("DOC_CHECKSUM_DOC");
			this.gtpDocs.Text = "Документы";
			// 
			// tcDocs
			// 
			this.tcDocs.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.tcDocs.Controls.Add(this.gtpDocs);
			this.tcDocs.Location = new Point(12, 42);
			this.tcDocs.Name = "tcDocs";
			this.tcDocs.Size = new Size(560, 318);
			this.tcDocs.TabIndex = 1;
			// 
			// bOk
			// 
			this.bOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.bOk.DialogResult = DialogResult.OK;
			this.bOk.Location = new Point(416, 370);
			this.bOk.Name = "bOk";
			this.bOk.Size = new Size(75, 23);
			this.bOk.TabIndex = 2;
			this.bOk.Text = "OK";
			// 
			// bCancel
			// 
			this.bCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.bCancel.DialogResult = DialogResult.Cancel;
			this.bCancel.Location = new Point(497, 370);
			this.bCancel.Name = "bCancel";
			this.bCancel.Size = new Size(75, 23);
			this.bCancel.TabIndex = 3;
			this.bCancel.Text = "Отмена";
			// 
			// SelectDocuments4Request
			// 
			this.CancelButton = this.bCancel;
			this.ClientSize = new Size(584, 405);
			this.Controls.Add(this.ucContractor);
			this.Controls.Add(this.tcDocs);
			this.Controls.Add(this.bOk);
			this.Controls.Add(this.bCancel);
			this.MinimizeBox = false;
			this.Name = "SelectDocuments4Request";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Выбор документов";
			this.tcDocs.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}

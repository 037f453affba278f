/*
 * Edits a revaluation request document in a Windows Forms dialog. Object2Control copies the
 * business object into the header controls and binds its Items list to the tecItems grid, and
 * Control2Object writes the header controls back. Items arrive by two routes: goods picked in the
 * search panel go through the controller's LoadItems(ids), and an Excel sheet goes through
 * LoadItems(templates) and replaces all existing items. Both routes end in AddItems, where a
 * nested helper merges new items using the controller's duplicate test. The request type combo
 * picks which of the PriceSal and AdpriceSal columns is shown, and every editing path checks
 * CanModify first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;

using ralraRex.Client;
using ralraRex.Client.Core;
using ralraRex.Client.Core.Controls;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.Common.EnumConverters;
using ralraRex.Kiz.Presentations.BasePresentations;
using ralraRex.ActRevaluation2.Client.RevaluationRequest.BusinessObjects;
using ralraRex.ActRevaluation2.Client.RevaluationRequest.Server;

namespace ralraRex.ActRevaluation2.Client.RevaluationRequest.Client
{
	public class RevaluationRequestForm : BaseForm, IBaseFormMethods
	{
        /// <summary>
        /// Combo box entry that pairs a request type with its display text; ToString supplies the
        /// text the combo shows.
        /// </summary>
        private class RevaluationRequestTypeDescription
        {
            private readonly RevaluationRequestType _type;
            private readonly string _description;

            public RevaluationRequestType Type
            {
                get { return _type; }
            }

            public string Description
            {
                get { return _description; }
            }

            /// <summary>
            /// Unknown maps to an empty description, so it shows as a blank entry. Any enum value
            /// without a case here throws, and so does the form constructor, which builds one entry
            /// per enum value.
            /// </summary>
            public RevaluationRequestTypeDescription(RevaluationRequestType type)
            {
                _type = type;

                switch (type)
                {
                    case RevaluationRequestType.Unknown:
                        _description = string.Empty;
                        break;
                    case RevaluationRequestType.Price:
                        _description = "По абсолютной розничной цене";
                        break;
                    case RevaluationRequestType.Adprice:
                        _description = "По абсолютной величине розничной наценки";
                        break;
                    default:
                        throw new ArgumentOutOfRangeException("type");
                }
            }

            /// <summary>
            /// Equality by Type alone lets Object2Control set SelectedItem to a freshly built
            /// instance: the combo finds the existing entry with the same type through Equals.
            /// </summary>
            public override bool Equals(object obj)
            {
                var other = obj as RevaluationRequestTypeDescription;
                if (other != null)
                {
                    return (other.Type == Type);
                }

                // Any object that is not a description falls back to reference equality.
                return base.Equals(obj);
            }

            public override int GetHashCode()
            {
                return Type.GetHashCode();
            }

            public override string ToString()
            {
                return _description;
            }
        }

        #region Declaration
		
        /// <summary>
        /// Grid context menu items, built once in the constructor. The Add and Delete items are
        /// re-enabled from CanAdd and CanDel by UpdateContextMenuState.
        /// </summary>
        private readonly ToolStripMenuItem _tsmiAdd;
        private readonly ToolStripMenuItem _tsmiDel;
        /// <summary>
        /// Not on the grid menu; bActions_Click shows it in its own popup.
        /// </summary>
        private readonly ToolStripMenuItem _tsmiLoadFromFile;
        private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TabControl tcMain;
		private System.Windows.Forms.TabPage tpDoc;
		private System.Windows.Forms.TabPage tpComment;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox cbRevaluationRequestType;
		private ralraRex.MetaData.Client.UCPluginMultiSelect ucRecipients;
		private System.Windows.Forms.Label label3;
		private ralraRex.MetaData.Controls.DateControl dtpDate;
		private System.Windows.Forms.TextBox tbNumber;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox tbComment;
		private System.Windows.Forms.Label label4;
		private ralraRex.MetaData.Core.MetaGe.TableEditorControl tecItems;
        private ralraRexSearchPanel searchPanel;
        private Button bActions;
        private TextBox tbApCode;
        private Label label5;
        private ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl mpPricingModel;
        private Label label6;
        private ComboBox cbPrintPrice;
        private Label label7;
        #endregion

		#region Constructors

		public RevaluationRequestForm()
		{
			InitializeComponent();

            // The designer wires this handler in InitializeComponent. It is unhooked while the
            // list fills so that no index change reaches it, because the handler writes into
            // EditObject. Distinct keeps enum aliases that share a value from appearing twice.
            cbRevaluationRequestType.SelectedIndexChanged -= cbRevaluationRequestType_SelectedIndexChanged;
            foreach (RevaluationRequestType value in Enum.GetValues(typeof(RevaluationRequestType)).Cast<RevaluationRequestType>().Distinct())
                cbRevaluationRequestType.Items.Add(new RevaluationRequestTypeDescription(value));
            cbRevaluationRequestType.SelectedIndexChanged += cbRevaluationRequestType_SelectedIndexChanged;

            // None is left out of the print-price list here. Object2Control adds it only for a
            // document whose Auto flag is null.
            foreach (ERevaluationRequestPrintPrice value in Enum.GetValues(typeof (ERevaluationRequestPrintPrice)))
            {
                if (value != ERevaluationRequestPrintPrice.None)
                    cbPrintPrice.Items.Add(EnumDescription.EnumToString(typeof (ERevaluationRequestPrintPrice), value));
            }

            // Insert and Delete act as shortcuts while the grid's context menu owns these items,
            // which RevaluationRequestForm_Load sets up.
            _tsmiAdd = new ToolStripMenuItem("Добавить", null, tsmiAdd_Click, Keys.Insert);
            _tsmiDel = new ToolStripMenuItem("Удалить", null, tsmiDel_Click, Keys.Delete);
            _tsmiLoadFromFile = new ToolStripMenuItem("Загрузить из файла", null, tsmiLoadFromFile_Click);

            // The cell and selection handlers keep the context menu state and the grid contents in
            // step with edits.
            tecItems.DataGridView.CellFormatting += OnCellFormatting;
            tecItems.GridCellBeginEdit += OnGridCellBeginEdit;
            tecItems.GridCellEndEdit += OnGridCellEndEdit;
            tecItems.DataGridView.SelectionChanged += OnGridSelectionChanged;

            searchPanel.IdTable = 52L;
            // BeforePluginShow can cancel the picker when the document is read-only. ValuesChanged
            // turns the picked goods into items.
            searchPanel.BeforePluginShow += searchPanel_BeforePluginShow;
            searchPanel.ValuesChanged += searchPanel_ValuesChanged;
		}

		#endregion

		#region IBaseFormMethods Members

		/// <summary>
		/// The request type is set with the change handler detached, so loading does not write the
		/// same type back into the document or re-run the column switch. The grid is bound straight
		/// to doc.Items, so later grid edits change the document's list itself.
		/// </summary>
		public void Object2Control(IBusinessObject editObject)
		{
            var doc = (RevaluationRequest.BusinessObjects.RevaluationRequest)editObject;

            tbNumber.Text = doc.DocNum;
            dtpDate.Value = doc.DocDate;
            tbApCode.Text = doc.AP_CODE;

            mpPricingModel.Guid = doc.ID_PRICING_PRICING_MODEL_GLOBAL;

			ucRecipients.Clear();
			foreach (var item in doc.Recipients)
			{
				ucRecipients.AddRowItem(item);
			}

            cbRevaluationRequestType.SelectedIndexChanged -= cbRevaluationRequestType_SelectedIndexChanged;
            cbRevaluationRequestType.SelectedItem = new RevaluationRequestTypeDescription(doc.RequestType);
            cbRevaluationRequestType.SelectedIndexChanged += cbRevaluationRequestType_SelectedIndexChanged;

            // Auto is a three-state flag shown as a combo. For null, the None entry is added and
            // selected; otherwise true shows Yes and false shows No.
            if (doc.Auto == null)
            {
                cbPrintPrice.Items.Add(EnumDescription.EnumToString(typeof (ERevaluationRequestPrintPrice),
                    ERevaluationRequestPrintPrice.None));
                cbPrintPrice.Text = EnumDescription.EnumToString(typeof (ERevaluationRequestPrintPrice),
                    Enum.GetName(typeof (ERevaluationRequestPrintPrice),
                        ERevaluationRequestPrintPrice.None));
            }
            else
                cbPrintPrice.Text = doc.Auto.Value
                    ? EnumDescription.EnumToString(typeof (ERevaluationRequestPrintPrice),
                        Enum.GetName(typeof (ERevaluationRequestPrintPrice),
                            ERevaluationRequestPrintPrice.Yes))
                    : EnumDescription.EnumToString(typeof (ERevaluationRequestPrintPrice),
                        Enum.GetName(typeof (ERevaluationRequestPrintPrice),
                            ERevaluationRequestPrintPrice.No));
            tbComment.Text = doc.Comment;

			tecItems.DataSource = doc.Items;
			tecItems.Disabled = !CanModify;
		}

        /// <summary>
        /// The number box stays read-only in every case. Column visibility and menu state are
        /// recomputed here because both depend on the document and its edit rights.
        /// </summary>
        public void SetControlsState(bool canModify)
        {
            tbNumber.ReadOnly = true;
            dtpDate.Enabled = canModify;
            ucRecipients.Enabled = canModify;
            cbRevaluationRequestType.Enabled = canModify;
            searchPanel.Enabled = canModify;
            tbComment.ReadOnly = !canModify;
            bActions.Enabled = canModify;

            SetVisibleColumnByDocumentType();
            UpdateContextMenuState();
            tecItems.Disabled = !CanModify;
        }

		/// <summary>
		/// Recipients are cleared and refilled from the control, so the control's list replaces the
		/// document's list entirely.
		/// </summary>
		public void Control2Object(IBusinessObject editObject)
		{
            var doc = (RevaluationRequest.BusinessObjects.RevaluationRequest)editObject;

			doc.DocDate = dtpDate.Value;
			doc.Recipients.Clear();
			foreach (DataRowItem item in ucRecipients.Items)
			{
				doc.Recipients.Add(item);
			}

            doc.RequestType = SelectedRevaluationRequestType;
            doc.Comment = tbComment.Text;
            doc.AP_CODE = tbApCode.Text;

            doc.ID_PRICING_PRICING_MODEL_GLOBAL = mpPricingModel.Guid;

            // The print-price text is parsed back to the enum and compared as an integer: -1 gives
            // a null Auto, 1 gives true, and any other value gives false.
            int toAuto = (int)EnumDescription.Parse(typeof (ERevaluationRequestPrintPrice),cbPrintPrice.Text);
            switch (toAuto)
            {
                case -1:
                    doc.Auto = null;
                    break;

                default:
                    doc.Auto = false;
                    break;

                case 1:
                    doc.Auto = true;
                    break;
            }
		}

		public bool ValidateObject(IBusinessObject editObject)
		{
            // Validation is left to the controller supplied by the base form.
            return ((RevaluationRequestController)_controller).ValidateObject(editObject);
		}

        public string DocumentType
        {
            get { return "Заявка на переоценку"; }
        }

        #endregion
        #region Public Properties
        /// <summary>
        /// Returns Unknown when nothing is selected, so callers never see a null.
        /// </summary>
        private RevaluationRequestType SelectedRevaluationRequestType
        {
            get
            {
                var item = (RevaluationRequestTypeDescription)cbRevaluationRequestType.SelectedItem;
                return item != null ? item.Type : RevaluationRequestType.Unknown;
            }
        }
        #endregion 
        #region Methods

        /// <summary>
        /// Reads the type from EditObject, not from the combo. The grid's name lookup returns null
        /// for a missing column, hence the null checks. For example, Price shows PriceSal and hides
        /// AdpriceSal, and Unknown hides both. A type not listed here throws.
        /// </summary>
        private void SetVisibleColumnByDocumentType()
        {
            var doc = (RevaluationRequest.BusinessObjects.RevaluationRequest)EditObject;
            var colPriceSal = tecItems.DataGridView.Columns["PriceSal"];
            var colAdpriceSal = tecItems.DataGridView.Columns["AdpriceSal"];
            switch (doc.RequestType)
            {
                case RevaluationRequestType.Unknown:
                    if (colPriceSal != null)
                        colPriceSal.Visible = false;
                    if (colAdpriceSal != null)
                        colAdpriceSal.Visible = false;
                    break;

                case RevaluationRequestType.Price:
                    if (colPriceSal != null)
                        colPriceSal.Visible = true;
                    if (colAdpriceSal != null)
                        colAdpriceSal.Visible = false;
                    break;

                case RevaluationRequestType.Adprice:
                    if (colPriceSal != null)
                        colPriceSal.Visible = false;
                    if (colAdpriceSal != null)
                        colAdpriceSal.Visible = true;
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private void UpdateContextMenuState()
        {
            _tsmiAdd.Enabled = CanAdd;
            _tsmiDel.Enabled = CanDel;
        }

        /// <summary>
        /// Delete needs edit rights and at least one whole selected row.
        /// RevaluationRequestForm_Load turns on full-row selection so that SelectedRows gets
        /// filled.
        /// </summary>
        protected bool CanDel
        {
            get { return (CanModify && tecItems.DataGridView.SelectedRows.Count > 0); }
        }

        protected bool CanAdd
        {
            get { return (CanModify); }
        }
        #endregion
        #region Handlers
        /// <summary>
        /// Draws the current cell with its normal colours instead of the selection colours, so it
        /// does not look highlighted while the other cells of selected rows do. Row-header
        /// formatting is skipped.
        /// </summary>
        private void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            var dataGridView = (DataGridView)sender;
            var dataGridViewCell = dataGridView.CurrentCell;
            if (dataGridViewCell == null) return;
            if (dataGridView.RowTemplate.HeaderCell.ColumnIndex == e.ColumnIndex) return;
            if (dataGridViewCell.RowIndex == e.RowIndex && dataGridViewCell.ColumnIndex == e.ColumnIndex)
            {
                e.CellStyle.SelectionForeColor = e.CellStyle.ForeColor;
                e.CellStyle.SelectionBackColor = e.CellStyle.BackColor;
            }
        }

        /// <summary>
        /// Selection drives CanDel, so the menu is refreshed on every change.
        /// </summary>
        private void OnGridSelectionChanged(object sender, EventArgs e)
        {
            UpdateContextMenuState();
        }

        private void OnGridCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (!CanModify)
                e.Cancel = true;
        }

        /// <summary>
        /// One cell's edit changes only the current item, so only that binding is reset.
        /// </summary>
        private void OnGridCellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            GridReset(true);
        }

        private void tsmiAdd_Click(object sender, EventArgs e)
        {
            if (!CanAdd) return;

            searchPanel.ShowPlugin(SearchType.ByName, string.Empty);
        }

        /// <summary>
        /// The selected rows are copied into a list first, because removing items from the bound
        /// list while walking SelectedRows would change that collection during the loop. A full
        /// bindings reset follows because the list changed size.
        /// </summary>
        private void tsmiDel_Click(object sender, EventArgs e)
        {
            if (!CanDel) return;

            var itemsToRemove = new List<RevaluationRequestItem>();
            foreach (DataGridViewRow row in tecItems.DataGridView.SelectedRows)
            {
                itemsToRemove.Add((RevaluationRequestItem)row.DataBoundItem);
            }
            var doc = (RevaluationRequest.BusinessObjects.RevaluationRequest)EditObject;
            foreach (var item in itemsToRemove)
                doc.Items.Remove(item);
            GridReset(false);
        }

        /// <summary>
        /// true resets only the current item's binding after an in-place edit. false resets every
        /// binding after items were removed.
        /// </summary>
        private void GridReset(bool current)
        {
            if (current)
                tecItems.BindingSource.ResetCurrentItem();
            else
                tecItems.BindingSource.ResetBindings(false);
            
            tecItems.DataGridView.Refresh();
            UpdateContextMenuState();
        }


        /// <summary>
        /// Replaces the grid's own context menu items with Add and Delete. Column visibility is set
        /// here again because the grid's columns exist by the time the form loads.
        /// </summary>
        private void RevaluationRequestForm_Load(object sender, EventArgs e)
        {
            tecItems.ContextMenuGrid.Items.Clear();
            tecItems.ContextMenuGrid.Items.AddRange(new ToolStripItem[] { _tsmiAdd, _tsmiDel});      

			tecItems.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			tecItems.DataGridView.MultiSelect = true;

            tecItems.DataGridView.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;

            SetVisibleColumnByDocumentType();
        }
        #endregion
		#region cbRevaluationRequestType_SelectedIndexChanged

		/// <summary>
		/// Writes the new type into the document at once, so SetVisibleColumnByDocumentType, which
		/// reads the document, shows the matching price column.
		/// </summary>
		private void cbRevaluationRequestType_SelectedIndexChanged(object sender, EventArgs e)
		{
            var doc = (RevaluationRequest.BusinessObjects.RevaluationRequest)EditObject;
            doc.RequestType = SelectedRevaluationRequestType;
            SetVisibleColumnByDocumentType();
		}

		#endregion
        #region searchPanel_BeforePluginShow, searchPanel_ValuesChanged

        private void searchPanel_BeforePluginShow(object sender, BeforePluginShowEventArgs e)
        {
            if (!CanModify)
                e.Cancel = true;
        }

        /// <summary>
        /// Only the ids of the picked goods go to the controller, which builds full request items
        /// from them.
        /// </summary>
        private void searchPanel_ValuesChanged(object sender, ValuesChangedEventArgs e)
        {
            if (!CanModify) return;

            var idArray = new List<long>();
            foreach (var item in e.Goods)
            {
                idArray.Add(item.Id);
            }
            var items = ((RevaluationRequestController)_controller).LoadItems(idArray);

            AddItems(items);
        }

        /// <summary>
        /// An empty list is ignored. Otherwise the helper merges the new items into doc.Items, and
        /// only the items it reports as added are passed to the grid refresh.
        /// </summary>
        private void AddItems(List<RevaluationRequestItem> items)
        {
            if (!CanModify) return;
            if (items.Count == 0) return;

            var doc = (RevaluationRequest.BusinessObjects.RevaluationRequest)EditObject;
            var addHelper = new AddItemsHelperRevaluationRequest();
            List<RevaluationRequestItem> itemsAdded;
            addHelper.AddItems(doc.Items, items, out itemsAdded);
            ralraRexSearchPanel.RefreshGrid(tecItems, itemsAdded);
        }
        #endregion


        #region bActions_Click, LoadItemsFromExcelFile
        /// <summary>
        /// Builds a one-item popup on each click and shows it at the mouse pointer. Cursor.Position
        /// is in screen coordinates, so it is converted to the button's client coordinates first.
        /// </summary>
        private void bActions_Click(object sender, EventArgs e)
        {
            var ctm = new ContextMenuStrip();
            ctm.Items.Add(_tsmiLoadFromFile);
            var p = ((Control)sender).PointToClient(Cursor.Position);
            ctm.Show((Control)sender, p);
        }

        /// <summary>
        /// Reads the first table of the "revaluation$" sheet and builds one template per row from
        /// apcode, lotguid, PRICE_SALE and margin. A lotguid that does not parse leaves IdLotGlobal
        /// unset. A positive price is allowed only for the Price type and a positive margin only
        /// for Adprice. For example, a row with PRICE_SALE 120 in an Adprice document throws and
        /// stops the whole load; zero or negative values never trip these checks. If the controller
        /// resolves no items, the load also throws.
        /// </summary>
        private bool LoadItemApTemplatesFromExcelFile(string fileName, out List<RevaluationRequestItem> items)
        {
            var ds = ExcelDataLoader.LoadData(fileName, "revaluation$");

            var doc = (RevaluationRequest.BusinessObjects.RevaluationRequest)EditObject;

            var templates = new List<RevaluationRequestItemApTemplate>();
            RevaluationRequestItemApTemplate t;
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                t = new RevaluationRequestItemApTemplate();

                var apcode = Utils.GetString(row, "apcode");
                var lotguid = Utils.GetString(row, "lotguid");
                var lotguidguid = Guid.Empty;
                if (Guid.TryParse(lotguid, out lotguidguid)) t.IdLotGlobal = lotguidguid;
                t.ApCode = apcode;
                t.PriceSal = Utils.GetDecimal(row, "PRICE_SALE");
                if (t.PriceSal > 0 && doc.RequestType != RevaluationRequestType.Price)
                {
                    throw new Exception("В файле заполнена цена, однако в документе выбран другой вид переоценки");
                }
                t.AdpriceSal = Utils.GetDecimal(row, "margin");
                if (t.AdpriceSal > 0 && doc.RequestType != RevaluationRequestType.Adprice)
                {
                    throw new Exception("В файле заполнена наценка, однако в документе выбран другой вид переоценки");
                }
                

                templates.Add(t);
            }

            items = ((RevaluationRequestController)_controller).LoadItems(templates);
            if (items.Count == 0) throw new Exception("Не удалось загрузить товары по кодам АП и/или партиям");
            // The returned flag tells the caller whether to go on, after any missing codes have
            // been shown to the user.
            return CanProcessLoadedItems(templates, items);
        }

        /// <summary>
        /// Checks only templates that have an AP code but no lot. Each such code must match the
        /// Code of some loaded item, ignoring case. For example, codes A1 and B2 with only A1
        /// loaded produce one "not found" line for B2. The user must then confirm with OK. If every
        /// code is found, it returns true with no dialog.
        /// </summary>
        private bool CanProcessLoadedItems(List<RevaluationRequestItemApTemplate> templates, List<RevaluationRequestItem> items)
        {
            var buf = new StringBuilder();
            var needConfirm = false;

            // лот не определён, но код АП задан
            foreach (var template in templates)
            {
                if (template.IdLotGlobal == Guid.Empty && !string.IsNullOrWhiteSpace(template.ApCode))
                {
                    var founded = false;
                    foreach (var item in items)
                    {
                        if (template.ApCode.Equals(item.Code, StringComparison.InvariantCultureIgnoreCase))
                        {
                            founded = true;
                            break;
                        }
                    }
                    if (!founded)
                    {
                        needConfirm = true;
                        buf.AppendLine(string.Format("Не найден товар с кодом АП {0}", template.ApCode));
                    }
                }
            }

            if (!needConfirm) return true;

            using (var messageForm = new MessageForm(buf.ToString(), null))
            {
                return messageForm.ShowDialog() == DialogResult.OK;
            }
        }

        /// <summary>
        /// The existing items are cleared only after the file is chosen, read, checked and
        /// confirmed. A cancelled dialog, a false result or an exception leaves the document's
        /// items as they were.
        /// </summary>
        private void tsmiLoadFromFile_Click(object sender, EventArgs e)
        {
            if (!CanModify) return;

            string fileName;
            using (var openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Filter = "Файлы Excel(*.xls)|*.xls";
                if (openFileDialog.ShowDialog() != DialogResult.OK) return;

                fileName = openFileDialog.FileName;
            }

            List<RevaluationRequestItem> items;

            if (!LoadItemApTemplatesFromExcelFile(fileName, out items))
                return;

            var doc = (RevaluationRequest.BusinessObjects.RevaluationRequest)EditObject;
            doc.Items.Clear();

            // Since the list was just cleared, the duplicate merge in AddItems applies only among
            // the items loaded from the file.
            AddItems(items);
        }
        #endregion

        #region Dispose

        /// <summary>
        /// Disposes the designer's component container before the base form's cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion
		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.tcMain = new System.Windows.Forms.TabControl();
            this.tpDoc = new System.Windows.Forms.TabPage();
            this.label7 = new System.Windows.Forms.Label();
            this.cbPrintPrice = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.mpPricingModel = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
            this.label5 = new System.Windows.Forms.Label();
            this.tbApCode = new System.Windows.Forms.TextBox();
            this.ucRecipients = new ralraRex.MetaData.Client.UCPluginMultiSelect();
            this.label3 = new System.Windows.Forms.Label();
            this.dtpDate = new ralraRex.MetaData.Controls.DateControl();
            this.tbNumber = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.cbRevaluationRequestType = new System.Windows.Forms.ComboBox();
            this.tpComment = new System.Windows.Forms.TabPage();
            this.tbComment = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tecItems = new ralraRex.MetaData.Core.MetaGe.TableEditorControl();
            this.searchPanel = new ralraRex.Client.Core.Controls.ralraRexSearchPanel();
            this.bActions = new System.Windows.Forms.Button();
            this.pBottom.SuspendLayout();
            this.tcMain.SuspendLayout();
            this.tpDoc.SuspendLayout();
            this.tpComment.SuspendLayout();
            this.SuspendLayout();
            // 
            // bOK
            // 
            this.bOK.Location = new System.Drawing.Point(738, 3);
            // 
            // bCancel
            // 
            this.bCancel.Location = new System.Drawing.Point(813, 3);
            // 
            // bSave
            // 
            this.bSave.Location = new System.Drawing.Point(663, 3);
            // 
            // pBottom
            // 
            this.pBottom.Controls.Add(this.bActions);
            this.pBottom.Location = new System.Drawing.Point(0, 475);
            this.pBottom.Size = new System.Drawing.Size(891, 29);
            this.pBottom.TabIndex = 3;

            this.pBottom.Controls.SetChildIndex(this.bCancel, 0);
            this.pBottom.Controls.SetChildIndex(this.bOK, 0);
            this.pBottom.Controls.SetChildIndex(this.bSave, 0);
            this.pBottom.Controls.SetChildIndex(this.bNext, 0);
            this.pBottom.Controls.SetChildIndex(this.bPrev, 0);
            this.pBottom.Controls.SetChildIndex(this.bActions, 0);
            // 
            // bPrev
            // 
            this.bPrev.Location = new System.Drawing.Point(495, 3);
            // 
            // bNext
            // 
            this.bNext.Location = new System.Drawing.Point(579, 3);
            // 
            // tcMain
            // 
            this.tcMain.Controls.Add(this.tpDoc);
            this.tcMain.Controls.Add(this.tpComment);
            this.tcMain.Dock = System.Windows.Forms.DockStyle.Top;
            this.tcMain.Location = new System.Drawing.Point(0, 0);
            this.tcMain.Name = "tcMain";
            this.tcMain.SelectedIndex = 0;
            this.tcMain.Size = new System.Drawing.Size(891, 228);
            this.tcMain.TabIndex = 0;
            // 
            // tpDoc
            // 
            this.tpDoc.Controls.Add(this.label7);
            this.tpDoc.Controls.Add(this.cbPrintPrice);
            this.tpDoc.Controls.Add(this.label6);
            this.tpDoc.Controls.Add(this.mpPricingModel);
            this.tpDoc.Controls.Add(this.label5);
            this.tpDoc.Controls.Add(this.tbApCode);
            this.tpDoc.Controls.Add(this.ucRecipients);
            this.tpDoc.Controls.Add(this.label3);
            this.tpDoc.Controls.Add(this.dtpDate);
            this.tpDoc.Controls.Add(this.tbNumber);
            this.tpDoc.Controls.Add(this.label2);
            this.tpDoc.Controls.Add(this.label1);
            this.tpDoc.Controls.Add(this.cbRevaluationRequestType);
            this.tpDoc.Location = new System.Drawing.Point(4, 22);
            this.tpDoc.Name = "tpDoc";
            this.tpDoc.Padding = new System.Windows.Forms.Padding(3);
            this.tpDoc.Size = new System.Drawing.Size(883, 202);
            this.tpDoc.TabIndex = 0;
            this.tpDoc.Text = "Документ";
            this.tpDoc.UseVisualStyleBackColor = true;
            // 
            // label7
            // 
            this.label7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(572, 176);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(157, 13);
            this.label7.TabIndex = 11;
            this.label7.Text = "Автоматическая переоценка:";
            // 
            // cbPrintPrice
            // 
            this.cbPrintPrice.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cbPrintPrice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPrintPrice.FormattingEnabled = true;
            this.cbPrintPrice.Location = new System.Drawing.Point(729, 173);
            this.cbPrintPrice.Name = "cbPrintPrice";
            this.cbPrintPrice.Size = new System.Drawing.Size(146, 21);
            this.cbPrintPrice.TabIndex = 12;
            // 
            // label6
            // 
            this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(8, 149);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(142, 13);
            this.label6.TabIndex = 10;
            this.label6.Text = "Модель ценообразования:";
            // 
            // mpPricingModel
            // 
            this.mpPricingModel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.mpPricingModel.ClearTextOnValidatingIfValueIsEmpty = true;
            this.mpPricingModel.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.None;
            this.mpPricingModel.FocusAfterSelectEntity = true;
            this.mpPricingModel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.mpPricingModel.Location = new System.Drawing.Point(156, 146);
            this.mpPricingModel.Name = "mpPricingModel";
            this.mpPricingModel.PluginMnemocode = "PRICING_PRICING_MODEL";
            this.mpPricingModel.SelectNextControlAfterSelectEntity = false;
            this.mpPricingModel.Size = new System.Drawing.Size(315, 20);
            this.mpPricingModel.TabIndex = 9;
            this.mpPricingModel.UseEnterToOpenPlugin = true;
            this.mpPricingModel.UseSpaceToOpenPlugin = true;
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(273, 9);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(83, 13);
            this.label5.TabIndex = 8;
            this.label5.Text = "Код заявки АП";
            // 
            // tbApCode
            // 
            this.tbApCode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbApCode.Location = new System.Drawing.Point(362, 6);
            this.tbApCode.Name = "tbApCode";
            this.tbApCode.Size = new System.Drawing.Size(100, 20);
            this.tbApCode.TabIndex = 7;
            // 
            // ucRecipients
            // 
            this.ucRecipients.AllowSaveState = false;
            this.ucRecipients.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ucRecipients.Caption = "Аптеки";
            this.ucRecipients.Location = new System.Drawing.Point(8, 32);
            this.ucRecipients.Mnemocode = "CONTRACTOR";
            
            this.ucRecipients.MultiSelect = true;
            this.ucRecipients.Name = "ucRecipients";
            this.ucRecipients.Pinnable = false;
            this.ucRecipients.Size = new System.Drawing.Size(867, 108);
            this.ucRecipients.TabIndex = 4;
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(468, 9);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(44, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Номер:";
            // 
            // dtpDate
            // 
            this.dtpDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.dtpDate.BackColor = System.Drawing.SystemColors.Window;
            this.dtpDate.Checked = true;
            this.dtpDate.DefaultDay = 10;
            this.dtpDate.DefaultMonth = 1;
            this.dtpDate.DefaultYear = 2008;
            this.dtpDate.ErrorColor = System.Drawing.Color.Red;
            this.dtpDate.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Overwrite;
            this.dtpDate.Location = new System.Drawing.Point(754, 6);
            this.dtpDate.Mask = "00/00/0000";
            this.dtpDate.MaxDate = new System.DateTime(0L);
            this.dtpDate.MinDate = new System.DateTime(0L);
            this.dtpDate.Name = "dtpDate";
            this.dtpDate.NormalColor = System.Drawing.SystemColors.Window;
            this.dtpDate.Size = new System.Drawing.Size(121, 20);
            this.dtpDate.TabIndex = 3;
            this.dtpDate.Text = "05072006";
            this.dtpDate.Value = new System.DateTime(2006, 7, 5, 0, 0, 0, 0);
            // 
            // tbNumber
            // 
            this.tbNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbNumber.BackColor = System.Drawing.SystemColors.Window;
            this.tbNumber.Location = new System.Drawing.Point(518, 6);
            this.tbNumber.Name = "tbNumber";
            this.tbNumber.ReadOnly = true;
            this.tbNumber.Size = new System.Drawing.Size(188, 20);
            this.tbNumber.TabIndex = 1;
            this.tbNumber.TabStop = false;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(712, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(36, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Дата:";
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(477, 149);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(92, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "Вид переоценки:";
            // 
            // cbRevaluationRequestType
            // 
            this.cbRevaluationRequestType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cbRevaluationRequestType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRevaluationRequestType.FormattingEnabled = true;
            this.cbRevaluationRequestType.Location = new System.Drawing.Point(575, 146);
            this.cbRevaluationRequestType.Name = "cbRevaluationRequestType";
            this.cbRevaluationRequestType.Size = new System.Drawing.Size(300, 21);
            this.cbRevaluationRequestType.TabIndex = 6;
            this.cbRevaluationRequestType.SelectedIndexChanged += new System.EventHandler(this.cbRevaluationRequestType_SelectedIndexChanged);
            // 
            // tpComment
            // 
            this.tpComment.Controls.Add(this.tbComment);
            this.tpComment.Controls.Add(this.label4);
            this.tpComment.Location = new System.Drawing.Point(4, 22);
            this.tpComment.Name = "tpComment";
            this.tpComment.Padding = new System.Windows.Forms.Padding(3);
            this.tpComment.Size = new System.Drawing.Size(883, 202);
            this.tpComment.TabIndex = 1;
            this.tpComment.Text = "Дополнительно";
            this.tpComment.UseVisualStyleBackColor = true;
            // 
            // tbComment
            // 
            this.tbComment.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbComment.Location = new System.Drawing.Point(3, 16);
            this.tbComment.MaxLength = 300;
            this.tbComment.Multiline = true;
            this.tbComment.Name = "tbComment";
            this.tbComment.Size = new System.Drawing.Size(877, 183);
            this.tbComment.TabIndex = 1;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Dock = System.Windows.Forms.DockStyle.Top;
            this.label4.Location = new System.Drawing.Point(3, 3);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(80, 13);
            this.label4.TabIndex = 0;
            this.label4.Text = "Комментарий:";
            // 
            // tecItems
            // 
            this.tecItems.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.tecItems.DataSource = null;
            this.tecItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tecItems.DoNotUseCustomRowHeader = false;
            this.tecItems.Location = new System.Drawing.Point(0, 254);
            this.tecItems.Mnemocode = "REVALUATION_REQUEST_ITEM";
            this.tecItems.Name = "tecItems";
            this.tecItems.ObjectList = null;
            this.tecItems.SearchingEnabled = true;
            this.tecItems.Size = new System.Drawing.Size(891, 221);
            this.tecItems.SupportsSorting = true;
            this.tecItems.TabIndex = 2;
            // 
            // searchPanel
            // 
            this.searchPanel.AutoSize = true;
            this.searchPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.searchPanel.ExcludeGoodsNotForSale = false;
            this.searchPanel.KizEnabled = true;
            this.searchPanel.KizPresenter = null;
            this.searchPanel.Location = new System.Drawing.Point(0, 228);
            this.searchPanel.MaximumSize = new System.Drawing.Size(0, 26);
            this.searchPanel.MinimumSize = new System.Drawing.Size(0, 26);
            this.searchPanel.Name = "searchPanel";
            this.searchPanel.SearchPlugin = ralraRex.Client.Core.Controls.SearchPlugin.Goods;
            this.searchPanel.ShowNotFound = true;
            this.searchPanel.Size = new System.Drawing.Size(891, 26);
            this.searchPanel.TabIndex = 1;
            // 
            // bActions
            // 
            this.bActions.Dock = System.Windows.Forms.DockStyle.Right;
            this.bActions.Location = new System.Drawing.Point(420, 3);
            this.bActions.Name = "bActions";
            this.bActions.Size = new System.Drawing.Size(75, 23);
            this.bActions.TabIndex = 5;
            this.bActions.Text = "Действия";
            this.bActions.UseVisualStyleBackColor = true;
            this.bActions.Click += new System.EventHandler(this.bActions_Click);
            // 
            // RevaluationRequestForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(891, 504);
            this.Controls.Add(this.tecItems);
            this.Controls.Add(this.searchPanel);
            this.Controls.Add(this.tcMain);
            this.Name = "RevaluationRequestForm";
            this.Text = "RevaluationRequestForm";
            this.Load += new System.EventHandler(this.RevaluationRequestForm_Load);
            this.Controls.SetChildIndex(this.tcMain, 0);
            this.Controls.SetChildIndex(this.pBottom, 0);
            this.Controls.SetChildIndex(this.searchPanel, 0);
            this.Controls.SetChildIndex(this.tecItems, 0);
            this.pBottom.ResumeLayout(false);
            this.tcMain.ResumeLayout(false);
            this.tpDoc.ResumeLayout(false);
            this.tpDoc.PerformLayout();
            this.tpComment.ResumeLayout(false);
            this.tpComment.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Merge helper for request items. Duplicates are decided by the controller's
        /// IsDuplicateItem. Quantity plays no part: the getter returns 0 and the setter, like
        /// CalculateItem, does nothing.
        /// </summary>
        private class AddItemsHelperRevaluationRequest : AddItemsHelper<RevaluationRequestItem>
        {
            #region Overrides of AddItemsHelper<RevaluationRequestItem>

            protected override bool IsDuplicate(RevaluationRequestItem sourceItem, RevaluationRequestItem newItem)
            {
                return RevaluationRequestController.IsDuplicateItem(sourceItem, newItem);
            }

            protected override decimal GetItemQuantity(RevaluationRequestItem item)
            {
                return 0M;
            }

            protected override void SetItemQuantity(RevaluationRequestItem item, decimal quantity)
            {
            }

            protected override void CalculateItem(RevaluationRequestItem editingItem, RevaluationRequestItem newItem, EEditMode itemEditMode)
            {
            }

            /// <summary>
            /// Returns null, so the helper gets no change event arguments from this form.
            /// </summary>
            protected override ValuesChangedEventArgs ValuesChangedArgs
            {
                get { return null; }
            }

            #endregion
        }
	}
}

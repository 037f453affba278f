/*
 * A Windows Forms editor for an inter-firm moving acceptance act: it shows the act header, the
 * sending and receiving stores, an item grid, a barcode/marking search panel and running supplier
 * and retail totals. Object2Control loads the act into the controls and binds its Items to the
 * grid, and Control2Object writes only the header fields back. Grid edits, deletions, the
 * fill-from-sent action and scans all change item quantities, then call CalculateSummary, which
 * recomputes every item's sums before totalling them. Marked items are handled by a KizController
 * that reads the items, grid and barcode control back through this form's IKizView implementation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dapper;
using ralraRex.Client.Core;
using ralraRex.Client.Core.Controls;
using ralraRex.Client.Core.OptionsEx;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.Interfaces;
using ralraRex.InterfirmMoving.Server;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Presentations.BasePresentations;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.MetaGe;
using ralraRex.Pricing.BusinessObjects;

namespace ralraRex.InterfirmMoving.Client
{
    public class AcceptanceActForm : BaseForm, IBaseFormMethods, IKizView<INTERFIRM_MOVING_ACCEPTANCE_ACT_ITEM>
    {
        /// <summary>
        /// Popup opened by the Actions button; built in the constructor and holding only the
        /// fill-from-sent command.
        /// </summary>
        private readonly ContextMenuStrip _cmsActions;
        /// <summary>
        /// Grid Delete command; created in the Load handler, so it is null until the form has
        /// loaded.
        /// </summary>
        private ToolStripMenuItem _tsmiDel;
        private readonly KizController<INTERFIRM_MOVING_ACCEPTANCE_ACT_ITEM> _kizController;
        /// <summary>
        /// Set once a scan has cleared an item's marking list; nothing in this form resets it, so
        /// that clearing happens at most once per form instance.
        /// </summary>
        private bool _clearedKiz;

        private IContainer components = null;
        private TabControl tabControlHeader;
        private TabPage tabPage3;
        private CheckBox checkBoxNewBarcode;
        private Label labelDate;
        private Label labelNumber;
        private TextBox textBoxNumber;
        private ralraRex.MetaData.Controls.DateControl dateControlDocDate;
        private GroupBox groupBoxReceiver;
        private TransitStoreSelector transitStoreSelectorTo;
        private GroupBox groupBoxSender;
        private TransitStoreSelector transitStoreSelectorFrom;
        private TabPage tabPage4;
        private TextBox textBoxComment;
        private Label label6;
        private Panel panelSummary;
        private TextBox tbSumVatSal;
        private Label labelTotalRetailVat;
        private TextBox tbSumVatSup;
        private Label labelTotalSupplierVat;
        private TextBox tbSumSupVat;
        private TextBox tbSumSalVat;
        private Label labelTotalSupplier;
        private Label labelTotalRetail;
        private TableEditorControl tecItems;
        private Label label1;
        private TextBox textBoxInterfirmMovingMnemocode;
        private Button bActions;
        private ralraRexSearchPanel searchPanel;

        public AcceptanceActForm()
        {
            InitializeComponent();
            // The controller is given this form, so it works through the IKizView members below.
            _kizController = new KizController<INTERFIRM_MOVING_ACCEPTANCE_ACT_ITEM>(this);
            INTERFIRM_MOVING_BL.ResetKizInterfirmMovingAcceptanceActAsInvoiceSysOption();
            searchPanel.ShowNotFound = false;
            searchPanel.IdTable = 38L;
            searchPanel.SearchPluginControl.Enabled = false;
            searchPanel.ValuesControl.Enabled = false;
            // Scan results arrive through ValuesChanged; the search and values controls are
            // disabled, so the panel is used for scanning, not for picking goods.
            searchPanel.ValuesChanged += searchPanel_ValuesChanged;
            var cbValues = (ComboBox)searchPanel.ValuesControl;
            cbValues.SelectedItem = new SKDescription(SKValus.sv_prices);
         
            var tsmiSetFactFromSent = new ToolStripMenuItem("Заполнить фактическое количество документальным", null, SetFactQtyFromSentQty);

            _cmsActions = new ContextMenuStrip();
            _cmsActions.Items.Add(tsmiSetFactFromSent);

            tecItems.DataGridView.CellFormatting += OnCellFormatting;
            // The receiving store selector is locked only when that system option's value is
            // exactly "1"; any other value leaves it editable.
            transitStoreSelectorTo.Enabled = (ClientConfig.GetSysOption("INTERFIRM_MOVING_STORE_REQUIRED").VALUE != "1");

            Load += AcceptanceActForm_Load;
        }

        public string DocumentType => "Акт приёмки по перемещению";

        public override void OnInit()
        {
            // Shown is only subscribed here, so the bring-to-front handler runs only for forms
            // that go through OnInit.
            Shown += OnShownBringToFront;
        }

        private void OnShownBringToFront(object sender, EventArgs e)
        {
            try
            {
                // Any failure while activating, selecting the first row or focusing is swallowed,
                // so it cannot stop the form from showing.
                ralraRex.MetaData.Client.AppManager.ClientMainForm.ActivateMdiChildEx(this);

                if (tecItems.DataGridView.RowCount > 0)
                {
                    tecItems.DataGridView.Rows[0].Selected = true;
                }

                tecItems.Focus();
            }
            catch (Exception)
            {
                // ignored
            }
            finally
            {
                // Unsubscribing in finally makes the handler run on the first Shown only, even if
                // it threw.
                Shown -= OnShownBringToFront;
            }
        }

        private void AcceptanceActForm_Load(object sender, EventArgs e)
        {
            // The grid's existing context menu is cleared, so Delete is its only command.
            this.tecItems.ContextMenuGrid.Items.Clear();
            this.tecItems.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this._tsmiDel = new ToolStripMenuItem("Удалить", null, this.OnDelItem, Keys.Delete);
            this.tecItems.ContextMenuGrid.Items.AddRange((ToolStripItem[]) new ToolStripMenuItem[1]
                                                                           {
                                                                             this._tsmiDel
                                                                           });
            // The menu state is evaluated again each time the menu opens, because the current row
            // and CanModify may have changed since load.
            this.tecItems.ContextMenuGrid.Opening += new CancelEventHandler(this.TecItemsContextMenuGrid_Opening);
            this.UpdateContextMenuState();

            // The presenter is handed the act from EditObject as it stands at load time, together
            // with the grid and the panel's current marking setting.
            searchPanel.KizPresenter = new AcceptanceActKizPresenter((INTERFIRM_MOVING_ACCEPTANCE_ACT)this.EditObject,
                                                                     this.tecItems,
                                                                     this.searchPanel.KizEnabled);
        }

        private void TecItemsContextMenuGrid_Opening(object sender, CancelEventArgs e)
        {
            UpdateContextMenuState();
        }

        private void OnDelItem(object sender, EventArgs e)
        {
            if (!CanModify)
            {
                return;
            }
            var invoice = (INTERFIRM_MOVING_ACCEPTANCE_ACT)this.EditObject;
            // The IS_KIZ predicate is passed to the shared delete helper together with the grid
            // and the act's item list; the grid is then rebound and the totals rebuilt to match
            // what remains.
            GTINUtilsEx.DeleteSelected<INTERFIRM_MOVING_ACCEPTANCE_ACT_ITEM>(
                ralraRex.Kiz.Extensions.Bases.Kz.UI, this.tecItems, (IList<INTERFIRM_MOVING_ACCEPTANCE_ACT_ITEM>) invoice.Items,
                (Func<INTERFIRM_MOVING_ACCEPTANCE_ACT_ITEM, bool>) (x => x.IS_KIZ));
            tecItems.BindingSource.ResetBindings(false);
            tecItems.Refresh();
           
            CalculateSummary();
        }

        private void UpdateContextMenuState()
        {
            // Disabled first, so every early return below leaves Delete off; it ends up enabled
            // only when the form can be modified, a row is current and that row is a marked item.
            _tsmiDel.Enabled = false;

            if (!CanModify)
            {
                return;
            }

            if (tecItems.BindingSource.Current == null)
            {
                return;
            }

            var item = (INTERFIRM_MOVING_ACCEPTANCE_ACT_ITEM)tecItems.BindingSource.Current;

            if (!item.IS_KIZ)
            {
                return;
            }

            _tsmiDel.Enabled = true;
        }

        public void SetFactQtyFromSentQty(object sender, EventArgs e)
        {
            if (!CanModify)
            {
                return;
            }

            var invoice = (INTERFIRM_MOVING_ACCEPTANCE_ACT)this.EditObject;
            // Every item's actual quantity is overwritten with its sent quantity, e.g.
            // QUANTITY_REMAIN 5 with QUANTITY 2 becomes QUANTITY 5, whatever was entered before.
            foreach (var item in invoice.Items)
            {
                item.QUANTITY = item.QUANTITY_REMAIN;
            }

            tecItems.BindingSource.ResetBindings(false);
            tecItems.Refresh();
            CalculateSummary();
        }

        private void bActions_Click(object sender, EventArgs e)
        {
            _cmsActions.Show(bActions, bActions.PointToClient(Cursor.Position), ToolStripDropDownDirection.AboveRight);
        }

        /// <summary>
        /// Item sums are recomputed here, not read as stored, so the totals always follow the
        /// current quantities; with no items all four totals become zero.
        /// </summary>
        private void CalculateSummary()
        {
            var invoice = EditObject as INTERFIRM_MOVING_ACCEPTANCE_ACT;
            if (invoice == null)
            {
                return;
            }

            var totalSumSup = 0m;
            var totalVatSup = 0m;
            var totalSumSal = 0m;
            var totalVatSal = 0m;

            foreach (var item in invoice.Items)
            {
                // Example: QUANTITY 3, PRICE_SUPPLIER 10 and PRICE_VAT_SUPPLIER 1.5 give
                // SUM_SUPPLIER 30 and SVAT_SUPPLIER 4.5, which are then added to the running
                // totals.
                RefreshAcceptanceActItemSums(item);

                totalSumSup += item.SUM_SUPPLIER;
                totalVatSup += item.SVAT_SUPPLIER;
                totalSumSal += item.PVAT_RETAIL;
                totalVatSal += item.VAT_RETAIL;
            }

            invoice.SUM_SUPPLIER = totalSumSup;
            invoice.SVAT_SUPPLIER = totalVatSup;
            invoice.SUM_RETAIL = totalSumSal;
            invoice.SVAT_RETAIL = totalVatSal;

            // The "c" format uses the current culture's currency format.
            tbSumVatSup.Text = totalVatSup.ToString("c");
            tbSumSupVat.Text = totalSumSup.ToString("c");
            tbSumVatSal.Text = totalVatSal.ToString("c");
            tbSumSalVat.Text = totalSumSal.ToString("c");
        }

        private void searchPanel_ValuesChanged(object sender, ValuesChangedEventArgs e)
        {
            // When this system option is set, scans are not handled here at all.
            if (INTERFIRM_MOVING_BL.KizInterfirmMovingAcceptanceActAsInvoiceSysOption)
            {
                return;
            }
            if (e.Kiz == null)
            {
                return;
            }

            var lst = new List<INTERFIRM_MOVING_ACCEPTANCE_ACT_ITEM>();
            // The scanned code is matched to an item by ID_LOT_GLOBAL; a code whose lot is not in
            // the act is ignored.
            var ac = ((List<INTERFIRM_MOVING_ACCEPTANCE_ACT_ITEM>) ((INTERFIRM_MOVING_ACCEPTANCE_ACT) this.EditObject).Items).Find((Predicate<INTERFIRM_MOVING_ACCEPTANCE_ACT_ITEM>) (x => x.ID_LOT_GLOBAL == e.Kiz.ID_LOT_GLOBAL));
            if (ac == null)
            {
                return;
            }

           lst.Add(ac);
            // On the first scan for an item not yet fully accepted, its marking list is emptied so
            // counting restarts from scanned codes; _clearedKiz stops later scans from clearing it
            // again.
            if (!_clearedKiz && ac.QUANTITY < ac.QUANTITY_REMAIN)
            {
                if (ac.Kiz != null)
                {
                    ac.Kiz.Clear();
                    _clearedKiz = true;
                }
            }
            // The controller adds the scanned code to the item's quantity, and RefreshForm then
            // updates the current row and the totals.
            _kizController.IncreaseInQuantity(e.Kiz);
            RefreshForm(DocumentChangedType.ItemChanged);
        }

        private void tecItems_GridCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            var item = (INTERFIRM_MOVING_ACCEPTANCE_ACT_ITEM)tecItems.BindingSource.Current;

            // Cancelling the edit here is what blocks typing in the grid when the document cannot
            // be changed.
            if (!CanModify)
            {
                e.Cancel = true;
                return;
            }
        }

        private void tecItems_GridCellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            var invoice = EditObject as INTERFIRM_MOVING_ACCEPTANCE_ACT;
            if (invoice == null)
            {
                return;
            }

            // The row index is used directly as an index into Items, which assumes the grid rows
            // follow the list order.
            var item = invoice.Items[e.RowIndex];
            RefreshAcceptanceActItemSums(item);
            // A marked item accepted below its sent quantity is reset to zero with an empty
            // marking list; its sums become zero when CalculateSummary recomputes them below.
            if (item.IS_KIZ && item.QUANTITY < item.QUANTITY_REMAIN)
            {
                item.QUANTITY = 0m;
                item.KizItems = new List<KizItem>();
            }

            tecItems.RefreshData();
            CalculateSummary();
        }

        /// <summary>
        /// Each of the four item sums is quantity times the matching unit price; a zero quantity
        /// makes all four zero.
        /// </summary>
        private static void RefreshAcceptanceActItemSums(INTERFIRM_MOVING_ACCEPTANCE_ACT_ITEM item)
        {
            item.SUM_SUPPLIER = item.QUANTITY * item.PRICE_SUPPLIER;
            item.SVAT_SUPPLIER = item.QUANTITY * item.PRICE_VAT_SUPPLIER;
            item.PVAT_RETAIL = item.QUANTITY * item.PRICE_RETAIL;
            item.VAT_RETAIL = item.QUANTITY * item.PRICE_VAT_RETAIL;
        }

        private void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            var invoice = EditObject as INTERFIRM_MOVING_ACCEPTANCE_ACT;
            if (invoice == null)
            {
                return;
            }

            // Formatting is skipped while the grid and the item list differ in length, so that
            // indexing the binding source by row cannot run past the list.
            if (invoice.Items.Count != tecItems.DataGridView.Rows.Count)
            {
                return;
            }

            var item = (INTERFIRM_MOVING_ACCEPTANCE_ACT_ITEM)tecItems.BindingSource[e.RowIndex];
            // Both quantity columns take the weight style from the item's IS_WEIGHT flag.
            DataGridViewNumericCell2.SetWeightStyle("QUANTITY", item.IS_WEIGHT, sender, e);
            DataGridViewNumericCell2.SetWeightStyle("QUANTITY_REMAIN", item.IS_WEIGHT, sender, e);
        }

        private void RefreshForm(DocumentChangedType changed)
        {
            switch (changed)
            {
                case DocumentChangedType.ItemChanged:
                    tecItems.BindingSource.ResetCurrentItem();
                    CalculateSummary();
                    break;
                default:
                    // ItemChanged is the enum's only value, so any other value reaching this
                    // switch throws.
                    throw new ArgumentOutOfRangeException("changed");
            }

            tecItems.DataGridView.Refresh();
        }

        /// <summary>
        /// Only header fields are written back; the sender stores and items are not set here, and
        /// an object of another type is silently ignored.
        /// </summary>
        public void Control2Object(IBusinessObject editObject)
        {
            var invoice = editObject as INTERFIRM_MOVING_ACCEPTANCE_ACT;
            if (invoice == null)
            {
                return;
            }

            invoice.MNEMOCODE = textBoxNumber.Text;
         
            invoice.DATE = dateControlDocDate.Value;
            invoice.COMMENT = textBoxComment.Text;
            
            invoice.NEW_BARCODE = checkBoxNewBarcode.Checked;

            // Both receiving store ids are read through StoreContractorMain/Transit.Store, so
            // those stores must be loaded when saving.
            invoice.ID_STORE_TO_MAIN = transitStoreSelectorTo.StoreContractorMain.Store.Id;
            invoice.ID_STORE_TO_TRANSIT = transitStoreSelectorTo.StoreContractorTransit.Store.Id;
        }

        public void Object2Control(IBusinessObject editObject)
        {
            var invoice = editObject as INTERFIRM_MOVING_ACCEPTANCE_ACT;
            // Unlike Control2Object, a wrong object type here is an error.
            if (invoice == null)
            {
                throw new Exception("Неверный тип объекта");
            }

            textBoxNumber.Text = invoice.MNEMOCODE;
            dateControlDocDate.Value = invoice.DATE;

            transitStoreSelectorFrom.StoreContractorMain.LoadByStoreId(invoice.ID_STORE_FROM_MAIN);
            transitStoreSelectorFrom.StoreContractorTransit.LoadByStoreId(invoice.ID_STORE_FROM_TRANSIT);
            // The search panel is limited to the sender's contractor, taken from the selector
            // after its stores are loaded.
            searchPanel.SpecifyContractorId(this.transitStoreSelectorFrom.IdContractor);
            
            transitStoreSelectorTo.Clear();
            transitStoreSelectorTo.UseContractorFilter = true;
            // The receiver's contractor comes from the parent inter-firm moving loaded by
            // ID_INTERFIRM_MOVING_GLOBAL, and the selector is cleared and filtered by it before
            // any store is set.
            var linterfirmMovingBL = new INTERFIRM_MOVING_BL();
            var interfirmMoving = linterfirmMovingBL.Load(invoice.ID_INTERFIRM_MOVING_GLOBAL, false);
            transitStoreSelectorTo.LoadContractor(interfirmMoving.ID_CONTRACTOR_TO);
            transitStoreSelectorTo.StoreContractorMain.StoreTypeCheckMode = 2;
            transitStoreSelectorTo.StoreContractorTransit.StoreTypeCheckMode = 8;
                
            // A store id of zero is taken as "not chosen" and leaves that receiving store empty.
            if (invoice.ID_STORE_TO_MAIN != 0)
            {
                transitStoreSelectorTo.StoreContractorMain.LoadByStoreId(invoice.ID_STORE_TO_MAIN);
            }

            if (invoice.ID_STORE_TO_TRANSIT != 0)
            {
                transitStoreSelectorTo.StoreContractorTransit.LoadByStoreId(invoice.ID_STORE_TO_TRANSIT);
            }
           
            textBoxInterfirmMovingMnemocode.Text = invoice.INTERFIRM_MOVING_NAME;
            checkBoxNewBarcode.Checked = invoice.NEW_BARCODE;
            textBoxComment.Text = invoice.COMMENT;

            // The grid is bound to the act's own Items list, so grid edits change the business
            // object directly.
            tecItems.DataSource = invoice.Items;
            CalculateSummary();
        }

        public void SetControlsState(bool canModify)
        {
           // One flag drives every editable control, including the scanner's marking mode.
           textBoxNumber.Enabled = dateControlDocDate.Enabled = textBoxComment.Enabled = canModify;

           checkBoxNewBarcode.Enabled = canModify;
           tecItems.DataGridView.ReadOnly = !canModify;
           bActions.Enabled = canModify;
           searchPanel.KizEnabled = canModify;
        }

        public bool ValidateObject(IBusinessObject editObject)
        {
            // Validation is delegated to the form's controller, which must be an
            // AcceptanceActController or the cast throws.
            return ((AcceptanceActController) _controller).ValidateObject(editObject, false);
        }

        #region IKizView<...> implementation

        /// <summary>
        /// This member and the next two are what KizController uses to reach the barcode control,
        /// the act's items and the grid.
        /// </summary>
        Control IKizView<INTERFIRM_MOVING_ACCEPTANCE_ACT_ITEM>.BarcodeView
        {
            get { return searchPanel.BarcodeControl; }
        }

        IList<INTERFIRM_MOVING_ACCEPTANCE_ACT_ITEM> IKizView<INTERFIRM_MOVING_ACCEPTANCE_ACT_ITEM>.Items
        {
            get { return ((INTERFIRM_MOVING_ACCEPTANCE_ACT) EditObject).Items; }
        }

        TableEditorControl IKizView<INTERFIRM_MOVING_ACCEPTANCE_ACT_ITEM>.ItemsView
        {
            get { return tecItems; }
        }

        #endregion

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // While the panel reports a scan in progress, keys are neither handled here nor passed
            // to the base form.
            if (searchPanel.IsScanned)
            {
                return false;
            }

            // Only the key code is compared, so F6 opens the marking view with or without modifier
            // keys.
            if ((keyData & Keys.KeyCode) == Keys.F6)
            {
                searchPanel.ShowKiz();
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only the grid begin/end edit and Actions click handlers are wired in this method; the
        /// constructor and Load wire the rest.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControlHeader = new TabControl();
            this.tabPage3 = new TabPage();
            this.checkBoxNewBarcode = new CheckBox();
            this.labelDate = new Label();
            this.label1 = new Label();
            this.labelNumber = new Label();
            this.textBoxInterfirmMovingMnemocode = new TextBox();
            this.textBoxNumber = new TextBox();
            this.dateControlDocDate = new ralraRex.MetaData.Controls.DateControl();
            this.groupBoxReceiver = new GroupBox();
            this.transitStoreSelectorTo = new TransitStoreSelector();
            this.groupBoxSender = new GroupBox();
            this.transitStoreSelectorFrom = new TransitStoreSelector();
            this.tabPage4 = new TabPage();
            this.textBoxComment = new TextBox();
            this.label6 = new Label();
            this.panelSummary = new Panel();
            this.tbSumVatSal = new TextBox();
            this.labelTotalRetailVat = new Label();
            this.tbSumVatSup = new TextBox();
            this.labelTotalSupplierVat = new Label();
            this.tbSumSupVat = new TextBox();
            this.tbSumSalVat = new TextBox();
            this.labelTotalSupplier = new Label();
            this.labelTotalRetail = new Label();
            this.tecItems = new TableEditorControl();
            this.bActions = new Button();
            this.searchPanel = new ralraRexSearchPanel();
            this.pBottom.SuspendLayout();
            this.tabControlHeader.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.groupBoxReceiver.SuspendLayout();
            this.groupBoxSender.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.panelSummary.SuspendLayout();
            this.SuspendLayout();
            // 
            // bOK
            // 
            this.bOK.Location = new Point(639, 3);
            // 
            // bCancel
            // 
            this.bCancel.Location = new Point(714, 3);
            // 
            // bSave
            // 
            this.bSave.Location = new Point(564, 3);
            // 
            // pBottom
            // 
            this.pBottom.Controls.Add(this.bActions);
            this.pBottom.Location = new Point(0, 537);
            this.pBottom.Size = new Size(792, 29);
            this.pBottom.Controls.SetChildIndex(this.bCancel, 0);
            this.pBottom.Controls.SetChildIndex(this.bOK, 0);
            this.pBottom.Controls.SetChildIndex(this.bSave, 0);
            this.pBottom.Controls.SetChildIndex(this.bNext, 0);
            this.pBottom.Controls.SetChildIndex(this.bPrev, 0);
            this.pBottom.Controls.SetChildIndex(this.bActions, 0);
            // 
            // bPrev
            // 
            this.bPrev.Location = new Point(396, 3);
            // 
            // bNext
            // 
            this.bNext.Location = new Point(480, 3);
            // 
            // tabControlHeader
            // 
            this.tabControlHeader.Controls.Add(this.tabPage3);
            this.tabControlHeader.Controls.Add(this.tabPage4);
            this.tabControlHeader.Dock = DockStyle.Top;
            this.tabControlHeader.Location = new Point(0, 0);
            this.tabControlHeader.Name = "tabControlHeader";
            this.tabControlHeader.SelectedIndex = 0;
            this.tabControlHeader.Size = new Size(792, 206);
            this.tabControlHeader.TabIndex = 5;
            // 
            // tabPage3
            // 
            this.tabPage3.BackColor = Color.Transparent;
            this.tabPage3.Controls.Add(this.checkBoxNewBarcode);
            this.tabPage3.Controls.Add(this.labelDate);
            this.tabPage3.Controls.Add(this.label1);
            this.tabPage3.Controls.Add(this.labelNumber);
            this.tabPage3.Controls.Add(this.textBoxInterfirmMovingMnemocode);
            this.tabPage3.Controls.Add(this.textBoxNumber);
            this.tabPage3.Controls.Add(this.dateControlDocDate);
            this.tabPage3.Controls.Add(this.groupBoxReceiver);
            this.tabPage3.Controls.Add(this.groupBoxSender);
            this.tabPage3.Location = new Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new Padding(3);
            this.tabPage3.Size = new Size(784, 180);
            this.tabPage3.TabIndex = 3;
            this.tabPage3.Text = "Документ";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // checkBoxNewBarcode
            // 
            this.checkBoxNewBarcode.AutoSize = true;
            this.checkBoxNewBarcode.Location = new Point(590, 10);
            this.checkBoxNewBarcode.Name = "checkBoxNewBarcode";
            this.checkBoxNewBarcode.Size = new Size(186, 17);
            this.checkBoxNewBarcode.TabIndex = 11;
            this.checkBoxNewBarcode.Text = "Генерировать новый штрих-код";
            this.checkBoxNewBarcode.UseVisualStyleBackColor = true;
            // 
            // labelDate
            // 
            this.labelDate.AutoSize = true;
            this.labelDate.Location = new Point(421, 11);
            this.labelDate.Name = "labelDate";
            this.labelDate.Size = new Size(33, 13);
            this.labelDate.TabIndex = 10;
            this.labelDate.Text = "Дата";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(149, 37);
            this.label1.Name = "label1";
            this.label1.Size = new Size(226, 13);
            this.label1.TabIndex = 10;
            this.label1.Text = "по перемещению между подразделениями";
            // 
            // labelNumber
            // 
            this.labelNumber.AutoSize = true;
            this.labelNumber.Location = new Point(206, 11);
            this.labelNumber.Name = "labelNumber";
            this.labelNumber.Size = new Size(41, 13);
            this.labelNumber.TabIndex = 10;
            this.labelNumber.Text = "Номер";
            // 
            // textBoxInterfirmMovingMnemocode
            // 
            this.textBoxInterfirmMovingMnemocode.BackColor = SystemColors.Control;
            this.textBoxInterfirmMovingMnemocode.Location = new Point(392, 34);
            this.textBoxInterfirmMovingMnemocode.Name = "textBoxInterfirmMovingMnemocode";
            this.textBoxInterfirmMovingMnemocode.ReadOnly = true;
            this.textBoxInterfirmMovingMnemocode.Size = new Size(243, 20);
            this.textBoxInterfirmMovingMnemocode.TabIndex = 9;
            // 
            // textBoxNumber
            // 
            this.textBoxNumber.BackColor = SystemColors.Window;
            this.textBoxNumber.Location = new Point(260, 8);
            this.textBoxNumber.Name = "textBoxNumber";
            this.textBoxNumber.ReadOnly = true;
            this.textBoxNumber.Size = new Size(159, 20);
            this.textBoxNumber.TabIndex = 9;
            // 
            // dateControlDocDate
            // 
            this.dateControlDocDate.BackColor = SystemColors.Window;
            this.dateControlDocDate.Checked = true;
            this.dateControlDocDate.DefaultDay = 31;
            this.dateControlDocDate.DefaultMonth = 1;
            this.dateControlDocDate.DefaultYear = 2008;
            this.dateControlDocDate.ErrorColor = Color.Red;
            this.dateControlDocDate.InsertKeyMode = InsertKeyMode.Overwrite;
            this.dateControlDocDate.Location = new Point(464, 8);
            this.dateControlDocDate.Mask = "00/00/0000";
            this.dateControlDocDate.MaxDate = new DateTime(0L);
            this.dateControlDocDate.MinDate = new DateTime(0L);
            this.dateControlDocDate.Name = "dateControlDocDate";
            this.dateControlDocDate.NormalColor = SystemColors.Window;
            this.dateControlDocDate.Size = new Size(96, 20);
            this.dateControlDocDate.TabIndex = 3;
            this.dateControlDocDate.TabStop = false;
            this.dateControlDocDate.Text = "05072007";
            this.dateControlDocDate.Value = new DateTime(2007, 7, 5, 0, 0, 0, 0);
            // 
            // groupBoxReceiver
            // 
            this.groupBoxReceiver.Controls.Add(this.transitStoreSelectorTo);
            this.groupBoxReceiver.Location = new Point(399, 63);
            this.groupBoxReceiver.Name = "groupBoxReceiver";
            this.groupBoxReceiver.Size = new Size(385, 111);
            this.groupBoxReceiver.TabIndex = 3;
            this.groupBoxReceiver.TabStop = false;
            this.groupBoxReceiver.Text = "Аптека-получатель";
            // 
            // transitStoreSelectorTo
            // 
            this.transitStoreSelectorTo.DocumentTypeId = 37;
            this.transitStoreSelectorTo.IsSender = false;
            this.transitStoreSelectorTo.Location = new Point(10, 19);
            this.transitStoreSelectorTo.Name = "transitStoreSelectorTo";
            this.transitStoreSelectorTo.Size = new Size(374, 81);
            this.transitStoreSelectorTo.TabIndex = 2;
            // 
            // groupBoxSender
            // 
            this.groupBoxSender.Controls.Add(this.transitStoreSelectorFrom);
            this.groupBoxSender.Location = new Point(8, 63);
            this.groupBoxSender.Name = "groupBoxSender";
            this.groupBoxSender.Size = new Size(385, 111);
            this.groupBoxSender.TabIndex = 3;
            this.groupBoxSender.TabStop = false;
            this.groupBoxSender.Text = "Аптека-отправитель";
            // 
            // transitStoreSelectorFrom
            // 
            this.transitStoreSelectorFrom.DocumentTypeId = 37;
            this.transitStoreSelectorFrom.Enabled = false;
            this.transitStoreSelectorFrom.IsSender = true;
            this.transitStoreSelectorFrom.Location = new Point(6, 19);
            this.transitStoreSelectorFrom.Name = "transitStoreSelectorFrom";
            this.transitStoreSelectorFrom.Size = new Size(374, 81);
            this.transitStoreSelectorFrom.TabIndex = 1;
            // 
            // tabPage4
            // 
            this.tabPage4.BackColor = Color.Transparent;
            this.tabPage4.Controls.Add(this.textBoxComment);
            this.tabPage4.Controls.Add(this.label6);
            this.tabPage4.Location = new Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new Padding(3);
            this.tabPage4.Size = new Size(784, 180);
            this.tabPage4.TabIndex = 4;
            this.tabPage4.Text = "Дополнительно";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // textBoxComment
            // 
            this.textBoxComment.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxComment.Location = new Point(8, 20);
            this.textBoxComment.Multiline = true;
            this.textBoxComment.Name = "textBoxComment";
            this.textBoxComment.Size = new Size(770, 154);
            this.textBoxComment.TabIndex = 3;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new Point(8, 4);
            this.label6.Name = "label6";
            this.label6.Size = new Size(73, 13);
            this.label6.TabIndex = 2;
            this.label6.Text = "Примечание:";
            // 
            // panelSummary
            // 
            this.panelSummary.Controls.Add(this.tbSumVatSal);
            this.panelSummary.Controls.Add(this.labelTotalRetailVat);
            this.panelSummary.Controls.Add(this.tbSumVatSup);
            this.panelSummary.Controls.Add(this.labelTotalSupplierVat);
            this.panelSummary.Controls.Add(this.tbSumSupVat);
            this.panelSummary.Controls.Add(this.tbSumSalVat);
            this.panelSummary.Controls.Add(this.labelTotalSupplier);
            this.panelSummary.Controls.Add(this.labelTotalRetail);
            this.panelSummary.Dock = DockStyle.Bottom;
            this.panelSummary.Location = new Point(0, 492);
            this.panelSummary.Name = "panelSummary";
            this.panelSummary.Size = new Size(792, 45);
            this.panelSummary.TabIndex = 7;
            // 
            // tbSumVatSal
            // 
            this.tbSumVatSal.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.tbSumVatSal.BorderStyle = BorderStyle.FixedSingle;
            this.tbSumVatSal.Location = new Point(543, 19);
            this.tbSumVatSal.Name = "tbSumVatSal";
            this.tbSumVatSal.ReadOnly = true;
            this.tbSumVatSal.Size = new Size(111, 20);
            this.tbSumVatSal.TabIndex = 23;
            this.tbSumVatSal.TabStop = false;
            // 
            // labelTotalRetailVat
            // 
            this.labelTotalRetailVat.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.labelTotalRetailVat.AutoSize = true;
            this.labelTotalRetailVat.FlatStyle = FlatStyle.System;
            this.labelTotalRetailVat.Location = new Point(540, 3);
            this.labelTotalRetailVat.Name = "labelTotalRetailVat";
            this.labelTotalRetailVat.Size = new Size(101, 13);
            this.labelTotalRetailVat.TabIndex = 22;
            this.labelTotalRetailVat.Text = "Сумма НДС розн.:";
            // 
            // tbSumVatSup
            // 
            this.tbSumVatSup.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.tbSumVatSup.BorderStyle = BorderStyle.FixedSingle;
            this.tbSumVatSup.Location = new Point(282, 19);
            this.tbSumVatSup.Name = "tbSumVatSup";
            this.tbSumVatSup.ReadOnly = true;
            this.tbSumVatSup.Size = new Size(111, 20);
            this.tbSumVatSup.TabIndex = 21;
            this.tbSumVatSup.TabStop = false;
            // 
            // labelTotalSupplierVat
            // 
            this.labelTotalSupplierVat.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.labelTotalSupplierVat.AutoSize = true;
            this.labelTotalSupplierVat.FlatStyle = FlatStyle.System;
            this.labelTotalSupplierVat.Location = new Point(279, 3);
            this.labelTotalSupplierVat.Name = "labelTotalSupplierVat";
            this.labelTotalSupplierVat.Size = new Size(100, 13);
            this.labelTotalSupplierVat.TabIndex = 20;
            this.labelTotalSupplierVat.Text = "Сумма НДС пост.:";
            // 
            // tbSumSupVat
            // 
            this.tbSumSupVat.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.tbSumSupVat.BorderStyle = BorderStyle.FixedSingle;
            this.tbSumSupVat.Location = new Point(412, 19);
            this.tbSumSupVat.Name = "tbSumSupVat";
            this.tbSumSupVat.ReadOnly = true;
            this.tbSumSupVat.Size = new Size(111, 20);
            this.tbSumSupVat.TabIndex = 18;
            this.tbSumSupVat.TabStop = false;
            // 
            // tbSumSalVat
            // 
            this.tbSumSalVat.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.tbSumSalVat.BorderStyle = BorderStyle.FixedSingle;
            this.tbSumSalVat.Location = new Point(673, 19);
            this.tbSumSalVat.Name = "tbSumSalVat";
            this.tbSumSalVat.ReadOnly = true;
            this.tbSumSalVat.Size = new Size(111, 20);
            this.tbSumSalVat.TabIndex = 19;
            this.tbSumSalVat.TabStop = false;
            // 
            // labelTotalSupplier
            // 
            this.labelTotalSupplier.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.labelTotalSupplier.AutoSize = true;
            this.labelTotalSupplier.FlatStyle = FlatStyle.System;
            this.labelTotalSupplier.Location = new Point(409, 3);
            this.labelTotalSupplier.Name = "labelTotalSupplier";
            this.labelTotalSupplier.Size = new Size(109, 13);
            this.labelTotalSupplier.TabIndex = 17;
            this.labelTotalSupplier.Text = "Сумма пост. с НДС:";
            // 
            // labelTotalRetail
            // 
            this.labelTotalRetail.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.labelTotalRetail.AutoSize = true;
            this.labelTotalRetail.FlatStyle = FlatStyle.System;
            this.labelTotalRetail.Location = new Point(670, 3);
            this.labelTotalRetail.Name = "labelTotalRetail";
            this.labelTotalRetail.Size = new Size(110, 13);
            this.labelTotalRetail.TabIndex = 24;
            this.labelTotalRetail.Text = "Сумма розн. с НДС:";
            // 
            // tecItems
            // 
            this.tecItems.ColumnHeaderCharacterCasing = CharacterCasing.Normal;
            this.tecItems.DataSource = null;
            this.tecItems.Dock = DockStyle.Fill;
            this.tecItems.Location = new Point(0, 232);
            this.tecItems.Mnemocode = "INTERFIRM_MOVING_ACCEPTANCE_ACT_ITEM";
            this.tecItems.Name = "tecItems";
            this.tecItems.ObjectList = null;
            this.tecItems.SearchingEnabled = true;
            this.tecItems.Size = new Size(792, 260);
            this.tecItems.TabIndex = 8;
            this.tecItems.GridCellBeginEdit += new DataGridViewCellCancelEventHandler(this.tecItems_GridCellBeginEdit);
            this.tecItems.GridCellEndEdit += new DataGridViewCellEventHandler(this.tecItems_GridCellEndEdit);
            // 
            // bActions
            // 
            this.bActions.Dock = DockStyle.Right;
            this.bActions.Location = new Point(321, 3);
            this.bActions.Name = "bActions";
            this.bActions.Size = new Size(75, 23);
            this.bActions.TabIndex = 5;
            this.bActions.Text = "Действия";
            this.bActions.UseVisualStyleBackColor = true;
            this.bActions.Click += new EventHandler(this.bActions_Click);
            // 
            // searchPanel
            // 
            this.searchPanel.Dock = DockStyle.Top;
            this.searchPanel.ExcludeGoodsNotForSale = false;
            this.searchPanel.Location = new Point(0, 206);
            this.searchPanel.MaximumSize = new Size(0, 26);
            this.searchPanel.MinimumSize = new Size(400, 26);
            this.searchPanel.Name = "searchPanel";
            this.searchPanel.SearchPlugin = SearchPlugin.Goods;
            this.searchPanel.ShowNotFound = true;
            this.searchPanel.Size = new Size(792, 26);
            this.searchPanel.TabIndex = 9;
            // 
            // AcceptanceActForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(792, 566);
            this.Controls.Add(this.tecItems);
            this.Controls.Add(this.searchPanel);
            this.Controls.Add(this.panelSummary);
            this.Controls.Add(this.tabControlHeader);
            this.Name = "AcceptanceActForm";
            this.Text = "AcceptanceActForm";
            this.Controls.SetChildIndex(this.pBottom, 0);
            this.Controls.SetChildIndex(this.tabControlHeader, 0);
            this.Controls.SetChildIndex(this.panelSummary, 0);
            this.Controls.SetChildIndex(this.searchPanel, 0);
            this.Controls.SetChildIndex(this.tecItems, 0);
            this.pBottom.ResumeLayout(false);
            this.tabControlHeader.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.groupBoxReceiver.ResumeLayout(false);
            this.groupBoxSender.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            this.panelSummary.ResumeLayout(false);
            this.panelSummary.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Only ItemChanged exists, and RefreshForm throws for any other value.
        /// </summary>
        private enum DocumentChangedType
        {
            ItemChanged = 0,
        }
    }
}

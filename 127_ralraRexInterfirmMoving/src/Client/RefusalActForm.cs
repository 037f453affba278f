/*
 * A WinForms editor for a refusal act tied to an inter-unit goods movement. Object2Control loads
 * the header, the sender and receiver stores and the item list into the controls, and
 * Control2Object writes back only the number, date and comment. The grid is bound straight to the
 * document's item list, so grid edits, scans and deletions change that list in place. Each such
 * change ends in CalculateSummary, which recomputes every row's sums and the four document totals.
 * Scanned marking codes arrive through the search panel and only raise quantities on rows that are
 * already in the document.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using ralraRex.InterfirmMoving.Server;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Presentations.BasePresentations;
using ralraRex.Client.Core.Controls;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.MetaGe;
using ralraRex.MetaData.Controls;
using MD = ralraRex.MetaData.Core;
using ralraRex.Kiz.Presentations;

namespace ralraRex.InterfirmMoving.Client
{
    /// <summary>
    /// Представление для Акта отказа
    /// </summary>
    public class RefusalActForm : ralraRex.CommonEx.Base.ObjectController.BaseForm, ralraRex.CommonEx.Base.ObjectController.IBaseFormMethods, IKizView<INTERFIRM_MOVING_REFUSAL_ACT_ITEM>
    {
        //Контроллер КИЗов
        private readonly KizController<INTERFIRM_MOVING_REFUSAL_ACT_ITEM> _kizController;
        //Пункт контекстного меню «Удалить»
        private ToolStripMenuItem _tsmiDel;

        private IContainer components;
        private TabControl tabControlHeader;
        private TabPage tabPage3;
        private Label labelDate;
        private Label labelNumber;
        private TextBox textBoxNumber;
        private DateControl dateControlDocDate;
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
        private MD.MetaGe.TableEditorControl tecItems;
        private Label label1;
        private TextBox textBoxInterfirmMovingMnemocode;
        private ralraRexSearchPanel searchPanel;

        //тип документа
        public string DocumentType { get { return "Акт отказа по перемещению"; } }

        /// <summary>
        /// Selects what RefreshForm redraws. Any value without a case makes RefreshForm throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        enum DocumentChangedType
        {
            ItemChanged
        }

        /// <summary>
        /// InitializeComponent has to run first, because the lines after it change the controls it
        /// creates. For example, ShowNotFound ends up false even though the designer sets it to
        /// true.
        /// </summary>
        public RefusalActForm()
        {
            InitializeComponent();
            // The controller is given this form as its IKizView. Through that view it reaches the
            // barcode control, the grid and the live item list.
            _kizController = new KizController<INTERFIRM_MOVING_REFUSAL_ACT_ITEM>(this);

            // The search mode is fixed to individual marking codes, and the user cannot switch
            // plugins or edit values.
            searchPanel.ShowNotFound = false;
            searchPanel.SearchPluginControl.Enabled = false;
            searchPanel.ValuesControl.Enabled = false;

            searchPanel.ValuesChanged += searchPanel_ValuesChanged;

            // The cast assumes ValuesControl is a ComboBox; any other control type throws
            // InvalidCastException here.
            ComboBox searchPluginsBox = (ComboBox)searchPanel.ValuesControl;
            searchPluginsBox.SelectedItem = new SKDescription(SKValus.KizIndividualCode);

            Load += RefusalActForm_Load;
        }

        private void RefusalActForm_Load(object sender, EventArgs e)
        {
            // The grid's default context menu items are removed, so "Delete" is the only command
            // offered.
            tecItems.ContextMenuGrid.Items.Clear();
            tecItems.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;

            #region Контекстное меню грида
            _tsmiDel = new ToolStripMenuItem("Удалить", null, OnDelItem, Keys.Delete);

            tecItems.ContextMenuGrid.Items.AddRange(new ToolStripItem[] { _tsmiDel });
            tecItems.ContextMenuGrid.Opening += TecItemsContextMenuGrid_Opening;
            // The enabled state is computed once here and again each time the menu opens, because
            // the selected row can change in between.
            UpdateContextMenuState();

            #endregion

            //Привязка грида к контролу поиска КИЗ
            searchPanel.KizPresenter = new KizPresenter(tecItems);
        }

        private void TecItemsContextMenuGrid_Opening(object sender, CancelEventArgs e)
        {
            UpdateContextMenuState();
        }

        /// <summary>
        /// Handles both the menu item and its Delete shortcut. It does nothing on a read-only
        /// document. After removing rows from the bound list it resets the bindings so the grid
        /// drops them, and then it recomputes the totals.
        /// </summary>
        private void OnDelItem(object sender, EventArgs e)
        {
            if (!CanModify)
                return;

            INTERFIRM_MOVING_REFUSAL_ACT item = (INTERFIRM_MOVING_REFUSAL_ACT)EditObject;

            // The IS_KIZ selector is handed to the helper together with the list that the grid is
            // bound to.
            GTINUtilsEx.DeleteSelected(Kz.UI, tecItems, item.Items, (x => x.IS_KIZ));
            tecItems.BindingSource.ResetBindings(false);
            tecItems.Refresh();

            CalculateSummary();
        }

        /// <summary>
        /// The item is cleared first, so each early return leaves it disabled. It is enabled only
        /// when the document is modifiable, a row is current and that row has IS_KIZ set.
        /// </summary>
        private void UpdateContextMenuState()
        {
            _tsmiDel.Enabled = false;

            if (!CanModify)
                return;

            if (tecItems.BindingSource.Current == null)
                return;

            INTERFIRM_MOVING_REFUSAL_ACT_ITEM item = (INTERFIRM_MOVING_REFUSAL_ACT_ITEM)tecItems.BindingSource.Current;

            if (!item.IS_KIZ)
                return;

            _tsmiDel.Enabled = true;
        }

        /// <summary>
        /// Recomputes each row with RecalcItemSum before adding it up, so stale row sums never
        /// reach the totals. For rows of 2 × 10 and 1 × 5 at supplier price, SUM_SUPPLIER becomes
        /// 25. An empty list gives zero in all four totals. The totals are stored on the document
        /// and also shown as currency text in the current culture.
        /// </summary>
        private void CalculateSummary()
        {
            INTERFIRM_MOVING_REFUSAL_ACT doc = EditObject as INTERFIRM_MOVING_REFUSAL_ACT;
            if (doc == null)
                return;

            decimal sumSup = 0;
            decimal vatSup = 0;
            decimal sumSal = 0;
            decimal vatSal = 0;

            foreach (INTERFIRM_MOVING_REFUSAL_ACT_ITEM item in doc.Items)
            {
                RecalcItemSum(item);
                sumSup += item.SUM_SUPPLIER;
                vatSup += item.SVAT_SUPPLIER;
                sumSal += item.PVAT_RETAIL;
                vatSal += item.VAT_RETAIL;
            }

            // The retail total is built from each row's PVAT_RETAIL, not from a field named
            // SUM_RETAIL.
            doc.SUM_SUPPLIER = sumSup;
            doc.SVAT_SUPPLIER = vatSup;
            doc.SUM_RETAIL = sumSal;
            doc.SVAT_RETAIL = vatSal;

            // Each box shows the total named by its label. tbSumSupVat holds the supplier sum with
            // VAT, and tbSumVatSup holds only the supplier VAT.
            tbSumVatSup.Text = vatSup.ToString("c");
            tbSumSupVat.Text = sumSup.ToString("c");
            tbSumVatSal.Text = vatSal.ToString("c");
            tbSumSalVat.Text = sumSal.ToString("c");

        }

        /// <summary>
        /// A scanned code is matched to a document row by ID_LOT_GLOBAL. Codes for lots that are
        /// not in the document are ignored without any message, so scanning never adds rows.
        /// </summary>
        private void searchPanel_ValuesChanged(object sender, ValuesChangedEventArgs e)
        {
            if (e.Kiz == null)
                return;

            INTERFIRM_MOVING_REFUSAL_ACT doc = (INTERFIRM_MOVING_REFUSAL_ACT)EditObject;
            INTERFIRM_MOVING_REFUSAL_ACT_ITEM item = doc.Items.Find(i => i.ID_LOT_GLOBAL == e.Kiz.ID_LOT_GLOBAL);

            if (item == null)
            {
                return;
            }

            _kizController.IncreaseInQuantity(e.Kiz);

            RefreshForm(DocumentChangedType.ItemChanged);
        }

        /// <summary>
        /// Cancelling here stops the editing of a cell on a read-only document, in addition to the
        /// grid's ReadOnly flag.
        /// </summary>
        private void tecItems_GridCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            INTERFIRM_MOVING_REFUSAL_ACT_ITEM item = (INTERFIRM_MOVING_REFUSAL_ACT_ITEM)tecItems.BindingSource.Current;

            if (!CanModify)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// The edited cell may be the quantity, so the row sums and totals are rebuilt before the
        /// grid is redrawn.
        /// </summary>
        private void tecItems_GridCellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            CalculateSummary();
            tecItems.RefreshData();
        }

        #region IBaseFormMethods Members

        /// <summary>
        /// Пересчет итоговой суммы по строке
        /// </summary>
        /// <param name="item"></param>
        public void RecalcItemSum(INTERFIRM_MOVING_REFUSAL_ACT_ITEM item)
        {
            // Each sum is the quantity times the matching unit value. For example, a quantity of 3
            // at a supplier price of 12.50 gives SUM_SUPPLIER = 37.50.
            item.SUM_SUPPLIER = item.QUANTITY * item.PRICE_SUPPLIER;
            item.SVAT_SUPPLIER = item.QUANTITY * item.PRICE_VAT_SUPPLIER;
            item.PVAT_RETAIL = item.QUANTITY * item.PRICE_RETAIL;
            item.VAT_RETAIL = item.QUANTITY * item.PRICE_VAT_RETAIL;
        }

        /// <summary>
        /// Форматирование ячеек грида
        /// </summary>
        private void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // получаем документ
            INTERFIRM_MOVING_REFUSAL_ACT doc = EditObject as INTERFIRM_MOVING_REFUSAL_ACT;

            if (doc == null)
                return;

            // The grid row index is used directly as an index into doc.Items. That mapping holds
            // only while both have the same count, so formatting is skipped otherwise.
            if (doc.Items.Count != tecItems.DataGridView.Rows.Count)
                return;

            INTERFIRM_MOVING_REFUSAL_ACT_ITEM item = doc.Items[e.RowIndex];
            if (item == null)
            {
                return;
            }

            // форматирование столбца "Количество"
            DataGridViewNumericCell2.SetWeightStyle("QUANTITY", item.IS_WEIGHT, sender, e);
            // The quantity and remainder columns get their display style from the row's IS_WEIGHT
            // flag.
            DataGridViewNumericCell2.SetWeightStyle("QUANTITY_REMAIN", item.IS_WEIGHT, sender, e);
        }

        private void RefreshForm(DocumentChangedType changed)
        {
            switch (changed)
            {
                case DocumentChangedType.ItemChanged:
                    // Only the current row is re-read from the list, which is the row the scan
                    // just changed.
                    tecItems.BindingSource.ResetCurrentItem();
                    CalculateSummary();
                    break;
                default:
                    throw new ArgumentOutOfRangeException("changed");
            }
            tecItems.DataGridView.Refresh();
        }

        /// <summary>
        /// Перенос данных с контролов формы в бизнес объект
        /// </summary>
        /// <param name="editObject"></param>
        public void Control2Object(ralraRex.CommonEx.Base.ObjectController.IBusinessObject editObject)
        {
            // Only the header fields are copied back. The items need no copy because the grid
            // edits doc.Items directly. A wrong object type is silently ignored here, while
            // Object2Control throws on one.
            INTERFIRM_MOVING_REFUSAL_ACT doc = editObject as INTERFIRM_MOVING_REFUSAL_ACT;
            if (doc == null)
            {
                return;
            }
            doc.MNEMOCODE = textBoxNumber.Text;
            doc.DATE = dateControlDocDate.Value;
            doc.COMMENT = textBoxComment.Text;
        }

        /// <summary>
        /// Перенос данных от бизнес объекта в контролы формы
        /// </summary>
        /// <param name="editObject"></param>
        public void Object2Control(ralraRex.CommonEx.Base.ObjectController.IBusinessObject editObject)
        {
            INTERFIRM_MOVING_REFUSAL_ACT doc = editObject as INTERFIRM_MOVING_REFUSAL_ACT;
            if (doc == null)
            {
                throw new Exception("Неверный тип объекта");
            }
            textBoxNumber.Text = doc.MNEMOCODE;
            dateControlDocDate.Value = doc.DATE;

            // The sender stores must be loaded before the next line reads IdContractor from the
            // same selector.
            transitStoreSelectorFrom.StoreContractorMain.LoadByStoreId(doc.ID_STORE_FROM_MAIN);
            transitStoreSelectorFrom.StoreContractorTransit.LoadByStoreId(doc.ID_STORE_FROM_TRANSIT);
            // Scanned-code lookups are limited to the sender's contractor.
            searchPanel.SpecifyContractorId(transitStoreSelectorFrom.IdContractor);
            transitStoreSelectorTo.LoadContractor(doc.ID_CONTRACTOR_TO);
            // An id of zero or less means no receiving store is set, so that selector is left
            // empty.
            if (doc.ID_STORE_TO_MAIN > 0)
                transitStoreSelectorTo.StoreContractorMain.LoadByStoreId(doc.ID_STORE_TO_MAIN);
            if (doc.ID_STORE_TO_TRANSIT > 0)
                transitStoreSelectorTo.StoreContractorTransit.LoadByStoreId(doc.ID_STORE_TO_TRANSIT);

            textBoxInterfirmMovingMnemocode.Text = doc.INTERFIRM_MOVING_NAME;
            textBoxComment.Text = doc.COMMENT;
            // Binding the live list rather than a copy is what lets grid edits and deletions
            // change the document itself.
            tecItems.DataSource = doc.Items;

            CalculateSummary();
        }

        /// <summary>
        /// Установка запрета на редактирование документа
        /// </summary>
        public void SetControlsState(bool canModify)
        {
            //Дата
            textBoxNumber.Enabled = dateControlDocDate.Enabled = textBoxComment.Enabled = canModify;
            // This blocks cell edits for a read-only document; tecItems_GridCellBeginEdit also
            // cancels them.
            tecItems.DataGridView.ReadOnly = !canModify;
            bSave.Enabled = bOK.Enabled = canModify;
            searchPanel.KizEnabled = canModify;
        }

        /// <summary>
        /// Проверка объекта перед сохранение
        /// </summary>
        public bool ValidateObject(ralraRex.CommonEx.Base.ObjectController.IBusinessObject editObject)
        {
            return true;
        }
        #endregion

        /// <summary>
        /// Интерфейс. Сканер / код КИЗа
        /// </summary>
        Control IKizView<INTERFIRM_MOVING_REFUSAL_ACT_ITEM>.BarcodeView
        {
            get { return searchPanel.BarcodeControl; }
        }

        /// <summary>
        /// Интерфейс. Список КИЗов
        /// </summary>
        IList<INTERFIRM_MOVING_REFUSAL_ACT_ITEM> IKizView<INTERFIRM_MOVING_REFUSAL_ACT_ITEM>.Items
        {
            // This casts EditObject on each call and throws if the form holds a different document
            // type.
            get { return ((INTERFIRM_MOVING_REFUSAL_ACT)EditObject).Items; }
        }

        /// <summary>
        /// Интерфейс. Грид со списком КИЗов
        /// </summary>
        MD.MetaGe.TableEditorControl IKizView<INTERFIRM_MOVING_REFUSAL_ACT_ITEM>.ItemsView
        {
            get { return tecItems; }
        }

        /// <summary>
        /// While the search panel reports that a scan is in progress, the form does not handle key
        /// commands and returns false. F6 opens the marking-code list. Masking with KeyCode ignores
        /// modifiers, so Shift+F6 does the same.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (searchPanel.IsScanned)
            {
                return false;
            }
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
        /// Sets the layout of the controls. The search panel settings made here are partly
        /// overridden in the constructor. Each SetChildIndex(…, 0) moves a control to the front, so
        /// tecItems ends at index 0. Because docking runs from the back of the z-order to the
        /// front, its Fill is applied last and the grid takes the space left by the header, the
        /// search panel and the summary.
        /// </summary>
        private void InitializeComponent()
        {
            tabControlHeader = new TabControl();
            tabPage3 = new TabPage();
            labelDate = new Label();
            label1 = new Label();
            labelNumber = new Label();
            textBoxInterfirmMovingMnemocode = new TextBox();
            textBoxNumber = new TextBox();
            dateControlDocDate = new DateControl();
            groupBoxReceiver = new GroupBox();
            transitStoreSelectorTo = new TransitStoreSelector();
            groupBoxSender = new GroupBox();
            transitStoreSelectorFrom = new TransitStoreSelector();
            tabPage4 = new TabPage();
            textBoxComment = new TextBox();
            label6 = new Label();
            panelSummary = new Panel();
            tbSumVatSal = new TextBox();
            labelTotalRetailVat = new Label();
            tbSumVatSup = new TextBox();
            labelTotalSupplierVat = new Label();
            tbSumSupVat = new TextBox();
            tbSumSalVat = new TextBox();
            labelTotalSupplier = new Label();
            labelTotalRetail = new Label();
            tecItems = new MD.MetaGe.TableEditorControl();
            searchPanel = new ralraRexSearchPanel();
            pBottom.SuspendLayout();
            tabControlHeader.SuspendLayout();
            tabPage3.SuspendLayout();
            groupBoxReceiver.SuspendLayout();
            groupBoxSender.SuspendLayout();
            tabPage4.SuspendLayout();
            panelSummary.SuspendLayout();
            SuspendLayout();
            // 
            // bOK
            // 
            bOK.Location = new Point(639, 3);
            // 
            // bCancel
            // 
            bCancel.Location = new Point(714, 3);
            // 
            // bSave
            // 
            bSave.Location = new Point(564, 3);
            // 
            // pBottom
            // 
            pBottom.Location = new Point(0, 537);
            pBottom.Size = new Size(792, 29);
            // 
            // bPrev
            // 
            bPrev.Location = new Point(396, 3);
            // 
            // bNext
            // 
            bNext.Location = new Point(480, 3);
            // 
            // tabControlHeader
            // 
            tabControlHeader.Controls.Add(tabPage3);
            tabControlHeader.Controls.Add(tabPage4);
            tabControlHeader.Dock = DockStyle.Top;
            tabControlHeader.Location = new Point(0, 0);
            tabControlHeader.Name = "tabControlHeader";
            tabControlHeader.SelectedIndex = 0;
            tabControlHeader.Size = new Size(792, 206);
            tabControlHeader.TabIndex = 5;
            // 
            // tabPage3
            // 
            tabPage3.BackColor = Color.Transparent;
            tabPage3.Controls.Add(labelDate);
            tabPage3.Controls.Add(label1);
            tabPage3.Controls.Add(labelNumber);
            tabPage3.Controls.Add(textBoxInterfirmMovingMnemocode);
            tabPage3.Controls.Add(textBoxNumber);
            tabPage3.Controls.Add(dateControlDocDate);
            tabPage3.Controls.Add(groupBoxReceiver);
            tabPage3.Controls.Add(groupBoxSender);
            tabPage3.Location = new Point(4, 22);
            tabPage3.Name = "tabPage3";
            tabPage3.Padding = new Padding(3);
            tabPage3.Size = new Size(784, 180);
            tabPage3.TabIndex = 3;
            tabPage3.Text = "Документ";
            tabPage3.UseVisualStyleBackColor = true;
            // 
            // labelDate
            // 
            labelDate.AutoSize = true;
            labelDate.Location = new Point(421, 11);
            labelDate.Name = "labelDate";
            labelDate.Size = new Size(33, 13);
            labelDate.TabIndex = 10;
            labelDate.Text = "Дата";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(149, 37);
            label1.Name = "label1";
            label1.Size = new Size(226, 13);
            label1.TabIndex = 10;
            label1.Text = "по перемещению между подразделениями";
            // 
            // labelNumber
            // 
            labelNumber.AutoSize = true;
            labelNumber.Location = new Point(206, 11);
            labelNumber.Name = "labelNumber";
            labelNumber.Size = new Size(41, 13);
            labelNumber.TabIndex = 10;
            labelNumber.Text = "Номер";
            // 
            // textBoxInterfirmMovingMnemocode
            // 
            textBoxInterfirmMovingMnemocode.BackColor = SystemColors.Control;
            textBoxInterfirmMovingMnemocode.Location = new Point(392, 34);
            textBoxInterfirmMovingMnemocode.Name = "textBoxInterfirmMovingMnemocode";
            textBoxInterfirmMovingMnemocode.ReadOnly = true;
            textBoxInterfirmMovingMnemocode.Size = new Size(243, 20);
            textBoxInterfirmMovingMnemocode.TabIndex = 9;
            // 
            // textBoxNumber
            // 
            textBoxNumber.BackColor = SystemColors.Window;
            textBoxNumber.Location = new Point(260, 8);
            textBoxNumber.Name = "textBoxNumber";
            textBoxNumber.ReadOnly = true;
            textBoxNumber.Size = new Size(159, 20);
            textBoxNumber.TabIndex = 9;
            // 
            // dateControlDocDate
            // 
            dateControlDocDate.BackColor = SystemColors.Window;
            dateControlDocDate.Checked = true;
            dateControlDocDate.DefaultDay = 31;
            dateControlDocDate.DefaultMonth = 1;
            dateControlDocDate.DefaultYear = 2008;
            dateControlDocDate.ErrorColor = Color.Red;
            dateControlDocDate.InsertKeyMode = InsertKeyMode.Overwrite;
            dateControlDocDate.Location = new Point(464, 8);
            dateControlDocDate.Mask = "00/00/0000";
            dateControlDocDate.MaxDate = new DateTime(0L);
            dateControlDocDate.MinDate = new DateTime(0L);
            dateControlDocDate.Name = "dateControlDocDate";
            dateControlDocDate.NormalColor = SystemColors.Window;
            dateControlDocDate.Size = new Size(96, 20);
            dateControlDocDate.TabIndex = 3;
            dateControlDocDate.TabStop = false;
            dateControlDocDate.Text = "05072007";
            dateControlDocDate.Value = new DateTime(2007, 7, 5, 0, 0, 0, 0);
            // 
            // groupBoxReceiver
            // 
            groupBoxReceiver.Controls.Add(transitStoreSelectorTo);
            groupBoxReceiver.Location = new Point(399, 63);
            groupBoxReceiver.Name = "groupBoxReceiver";
            groupBoxReceiver.Size = new Size(385, 111);
            groupBoxReceiver.TabIndex = 3;
            groupBoxReceiver.TabStop = false;
            groupBoxReceiver.Text = "Аптека-получатель";
            // 
            // transitStoreSelectorTo
            // 
            transitStoreSelectorTo.DocumentTypeId = 37;
            transitStoreSelectorTo.Enabled = false;
            transitStoreSelectorTo.IsSender = false;
            transitStoreSelectorTo.Location = new Point(10, 19);
            transitStoreSelectorTo.Name = "transitStoreSelectorTo";
            transitStoreSelectorTo.Size = new Size(374, 81);
            transitStoreSelectorTo.TabIndex = 2;
            // 
            // groupBoxSender
            // 
            groupBoxSender.Controls.Add(transitStoreSelectorFrom);
            groupBoxSender.Location = new Point(8, 63);
            groupBoxSender.Name = "groupBoxSender";
            groupBoxSender.Size = new Size(385, 111);
            groupBoxSender.TabIndex = 3;
            groupBoxSender.TabStop = false;
            groupBoxSender.Text = "Аптека-отправитель";
            // 
            // transitStoreSelectorFrom
            // 
            transitStoreSelectorFrom.DocumentTypeId = 37;
            transitStoreSelectorFrom.Enabled = false;
            transitStoreSelectorFrom.IsSender = true;
            transitStoreSelectorFrom.Location = new Point(6, 19);
            transitStoreSelectorFrom.Name = "transitStoreSelectorFrom";
            transitStoreSelectorFrom.Size = new Size(374, 81);
            transitStoreSelectorFrom.TabIndex = 1;
            // 
            // tabPage4
            // 
            tabPage4.BackColor = Color.Transparent;
            tabPage4.Controls.Add(textBoxComment);
            tabPage4.Controls.Add(label6);
            tabPage4.Location = new Point(4, 22);
            tabPage4.Name = "tabPage4";
            tabPage4.Padding = new Padding(3);
            tabPage4.Size = new Size(784, 180);
            tabPage4.TabIndex = 4;
            tabPage4.Text = "Дополнительно";
            tabPage4.UseVisualStyleBackColor = true;
            // 
            // textBoxComment
            // 
            textBoxComment.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            textBoxComment.Location = new Point(8, 20);
            textBoxComment.Multiline = true;
            textBoxComment.Name = "textBoxComment";
            textBoxComment.Size = new Size(770, 154);
            textBoxComment.TabIndex = 3;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new Point(8, 4);
            label6.Name = "label6";
            label6.Size = new Size(73, 13);
            label6.TabIndex = 2;
            label6.Text = "Примечание:";
            // 
            // panelSummary
            // 
            panelSummary.Controls.Add(tbSumVatSal);
            panelSummary.Controls.Add(labelTotalRetailVat);
            panelSummary.Controls.Add(tbSumVatSup);
            panelSummary.Controls.Add(labelTotalSupplierVat);
            panelSummary.Controls.Add(tbSumSupVat);
            panelSummary.Controls.Add(tbSumSalVat);
            panelSummary.Controls.Add(labelTotalSupplier);
            panelSummary.Controls.Add(labelTotalRetail);
            panelSummary.Dock = DockStyle.Bottom;
            panelSummary.Location = new Point(0, 492);
            panelSummary.Name = "panelSummary";
            panelSummary.Size = new Size(792, 45);
            panelSummary.TabIndex = 7;
            // 
            // tbSumVatSal
            // 
            tbSumVatSal.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            tbSumVatSal.BorderStyle = BorderStyle.FixedSingle;
            tbSumVatSal.Location = new Point(543, 19);
            tbSumVatSal.Name = "tbSumVatSal";
            tbSumVatSal.ReadOnly = true;
            tbSumVatSal.Size = new Size(111, 20);
            tbSumVatSal.TabIndex = 23;
            tbSumVatSal.TabStop = false;
            // 
            // labelTotalRetailVat
            // 
            labelTotalRetailVat.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            labelTotalRetailVat.AutoSize = true;
            labelTotalRetailVat.FlatStyle = FlatStyle.System;
            labelTotalRetailVat.Location = new Point(540, 3);
            labelTotalRetailVat.Name = "labelTotalRetailVat";
            labelTotalRetailVat.Size = new Size(101, 13);
            labelTotalRetailVat.TabIndex = 22;
            labelTotalRetailVat.Text = "Сумма НДС розн.:";
            // 
            // tbSumVatSup
            // 
            tbSumVatSup.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            tbSumVatSup.BorderStyle = BorderStyle.FixedSingle;
            tbSumVatSup.Location = new Point(282, 19);
            tbSumVatSup.Name = "tbSumVatSup";
            tbSumVatSup.ReadOnly = true;
            tbSumVatSup.Size = new Size(111, 20);
            tbSumVatSup.TabIndex = 21;
            tbSumVatSup.TabStop = false;
            // 
            // labelTotalSupplierVat
            // 
            labelTotalSupplierVat.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            labelTotalSupplierVat.AutoSize = true;
            labelTotalSupplierVat.FlatStyle = FlatStyle.System;
            labelTotalSupplierVat.Location = new Point(279, 3);
            labelTotalSupplierVat.Name = "labelTotalSupplierVat";
            labelTotalSupplierVat.Size = new Size(100, 13);
            labelTotalSupplierVat.TabIndex = 20;
            labelTotalSupplierVat.Text = "Сумма НДС пост.:";
            // 
            // tbSumSupVat
            // 
            tbSumSupVat.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            tbSumSupVat.BorderStyle = BorderStyle.FixedSingle;
            tbSumSupVat.Location = new Point(412, 19);
            tbSumSupVat.Name = "tbSumSupVat";
            tbSumSupVat.ReadOnly = true;
            tbSumSupVat.Size = new Size(111, 20);
            tbSumSupVat.TabIndex = 18;
            tbSumSupVat.TabStop = false;
            // 
            // tbSumSalVat
            // 
            tbSumSalVat.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            tbSumSalVat.BorderStyle = BorderStyle.FixedSingle;
            tbSumSalVat.Location = new Point(673, 19);
            tbSumSalVat.Name = "tbSumSalVat";
            tbSumSalVat.ReadOnly = true;
            tbSumSalVat.Size = new Size(111, 20);
            tbSumSalVat.TabIndex = 19;
            tbSumSalVat.TabStop = false;
            // 
            // labelTotalSupplier
            // 
            labelTotalSupplier.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            labelTotalSupplier.AutoSize = true;
            labelTotalSupplier.FlatStyle = FlatStyle.System;
            labelTotalSupplier.Location = new Point(409, 3);
            labelTotalSupplier.Name = "labelTotalSupplier";
            labelTotalSupplier.Size = new Size(109, 13);
            labelTotalSupplier.TabIndex = 17;
            labelTotalSupplier.Text = "Сумма пост. с НДС:";
            // 
            // labelTotalRetail
            // 
            labelTotalRetail.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            labelTotalRetail.AutoSize = true;
            labelTotalRetail.FlatStyle = FlatStyle.System;
            labelTotalRetail.Location = new Point(670, 3);
            labelTotalRetail.Name = "labelTotalRetail";
            labelTotalRetail.Size = new Size(110, 13);
            labelTotalRetail.TabIndex = 24;
            labelTotalRetail.Text = "Сумма розн. с НДС:";
            // 
            // tecItems
            // 
            tecItems.DataSource = null;
            tecItems.Dock = DockStyle.Fill;
            tecItems.Location = new Point(0, 232);
            tecItems.Mnemocode = "INTERFIRM_MOVING_REFUSAL_ACT_ITEM";
            tecItems.Name = "tecItems";
            tecItems.ObjectList = null;
            tecItems.SearchingEnabled = true;
            tecItems.Size = new Size(792, 260);
            tecItems.TabIndex = 8;
            tecItems.GridCellBeginEdit += tecItems_GridCellBeginEdit;
            tecItems.GridCellEndEdit += tecItems_GridCellEndEdit;
            tecItems.DataGridView.CellFormatting += OnCellFormatting;
            // 
            // searchPanel
            // 
            searchPanel.Dock = DockStyle.Top;
            searchPanel.ExcludeGoodsNotForSale = false;
            searchPanel.Location = new Point(0, 206);
            searchPanel.MaximumSize = new Size(0, 26);
            searchPanel.MinimumSize = new Size(400, 26);
            searchPanel.Name = "searchPanel";
            searchPanel.SearchPlugin = SearchPlugin.Barcode;
            searchPanel.ShowNotFound = true;
            searchPanel.Size = new Size(792, 26);
            searchPanel.TabIndex = 9;
            searchPanel.IdTable = 39L;
            // 
            // RefusalActForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(792, 566);
            Controls.Add(tecItems);
            Controls.Add(searchPanel);
            Controls.Add(panelSummary);
            Controls.Add(tabControlHeader);
            Name = "RefusalActForm";
            Text = "RefusalActForm";
            Controls.SetChildIndex(pBottom, 0);
            Controls.SetChildIndex(tabControlHeader, 0);
            Controls.SetChildIndex(panelSummary, 0);
            Controls.SetChildIndex(searchPanel, 0);
            Controls.SetChildIndex(tecItems, 0);
            pBottom.ResumeLayout(false);
            tabControlHeader.ResumeLayout(false);
            tabPage3.ResumeLayout(false);
            tabPage3.PerformLayout();
            groupBoxReceiver.ResumeLayout(false);
            groupBoxSender.ResumeLayout(false);
            tabPage4.ResumeLayout(false);
            tabPage4.PerformLayout();
            panelSummary.ResumeLayout(false);
            panelSummary.PerformLayout();
            ResumeLayout(false);
        }
    }
}

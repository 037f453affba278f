/*
 * Edits a calculation card: header fields are copied between controls and the object by hand, and
 * the card's Items list is shown in the tecItems grid, which is bound to it directly. Goods are
 * added through a goods selection plugin window: each picked row's Id is loaded into an item by
 * the controller, the items are merged by a helper that treats equal IdGoods as duplicates, and
 * the grid is then rebound and the new rows selected. Delete removes the selected rows from Items.
 * Each item's scaling ratio is picked or cleared from the popup buttons of its grid column.
 * RefreshForm rebinds the grid and then recomputes control state after each change.
 */
#region

using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.Dictionary.Client;
using ralraRex.Dictionary.Client.DictionaryControl;
using ralraRex.Dictionary.Client.ScalingRatio;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.Production.BusinessObjects;
using DataGridViewNumericCell2 = ralraRex.MetaData.MetaGe.DataGridViewNumericCell2;

#endregion

namespace ralraRex.Production.Client
{
    /// <summary>
    /// Form for one CALCULATION_CARD, driven through the IBaseFormMethods members Object2Control,
    /// Control2Object, SetControlsState and ValidateObject.
    /// </summary>
    public class CalculationCardForm : BaseForm, IBaseFormMethods
    {
        /// <summary>
        /// Context menu twins of the toolbar buttons, with the same handlers and the Insert and
        /// Delete shortcuts; SetContextMenuState keeps their Enabled equal to the buttons'.
        /// </summary>
        private ToolStripMenuItem tsmiAdd;
        private ToolStripMenuItem tsmiDel;
        private IContainer components;
        private Panel panel2;
        private ucTaxTypeSelect seTaxType;
        private Label ralraRexLabel9;
        private ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl seProducer;
        private TextBox teName;
        private Label ralraRexLabel5;
        private Label ralraRexLabel1;
        private ralraRex.CommonEx.Controls.ralraRexNumericBox nbBestBeforeQtyDays;
        private Label label1;
        private ralraRex.CommonEx.Controls.ralraRexNumericBox nbExitQty;
        private Label label3;
        private ralraRex.CommonEx.Controls.ralraRexNumericBox nbTariff;
        private Label label2;
        private ralraRex.CommonEx.Controls.ralraRexNumericBox nbAdpriceSal;
        private Label label4;
        private CheckBox chkIndividualRecipe;
        private ToolStripButton tsbAdd;
        private ToolStripButton tsbDel;
        private ToolStrip toolStrip1;
        /// <summary>
        /// Grid over CALCULATION_CARD_ITEM rows; Object2Control makes its DataSource the card's own
        /// Items list.
        /// </summary>
        private ralraRex.MetaData.Core.MetaGe.TableEditorControl tecItems;

        public CalculationCardForm()
        {
            InitializeComponent();

            // Built after InitializeComponent because they reuse the toolbar images; they are put
            // into the grid's context menu in OnLoad.
            tsmiAdd = new ToolStripMenuItem("Добавить", tsbAdd.Image, OnAddItem, Keys.Insert);
            tsmiDel = new ToolStripMenuItem("Удалить", tsbDel.Image, OnDelItem, Keys.Delete);

            tecItems.DataGridView.SelectionChanged += OnSelectionChanged;
            tecItems.DataGridView.CellFormatting += OnCellFormatting;
            tecItems.GridCellBeginEdit += OnGridCellBeginEdit;
            tecItems.GridCellEndEdit += OnGridCellEndEdit;
        }

        /// <summary>
        /// Left empty: an edited cell needs no extra work here.
        /// </summary>
        private void OnGridCellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void OnGridCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // Cancels every cell edit while the form is read-only, so the grid cannot change Items
            // then.
            if (!CanModify) e.Cancel = true;
        }

        private void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Assumes grid row e.RowIndex matches the same position in BindingSource.
            var cci = (CALCULATION_CARD_ITEM)tecItems.BindingSource[e.RowIndex];

            // Passes the row's IsWeight flag to the shared numeric-cell helper, which sets the
            // style of the Quantity column.
            DataGridViewNumericCell2.SetWeightStyle("Quantity", cci.IsWeight, sender, e);
        }

        private void OnAddItem(object sender, System.EventArgs e)
        {
            SelectGoods();
        }

        private void SelectGoods()
        {
            // The Selected handler collects every selected row of the plugin's first grid and
            // hands them to AddItems as one batch; the using block disposes the wrapper once Show
            // returns.
            using (var selectWrapper = new GoodsSelectWrapper())
            {
                selectWrapper.Plugin.Pinnable = true;
                selectWrapper.Selected += (selectedWrapper, selectedWrapperSelectedArgs) =>
                {
                    List<DataRowItem> goods = new List<DataRowItem>();
                    var g = ((GoodsSelectWrapper)selectedWrapper).Plugin.Grid(0);
                    foreach (DataRow row in g.SelectedRows())
                        goods.Add(new DataRowItem(g, row));

                    AddItems(goods);
                };

                selectWrapper.Show();
            }
        }

        /// <summary>
        /// Merge rules for added goods: an item is a duplicate when its IdGoods equals an existing
        /// one's. The quantity, calculation and ValuesChangedArgs overrides do nothing or return 0
        /// or null, so this subclass reads, writes and recalculates no quantity.
        /// </summary>
        private class AddItemsHelperCalculationCardItem : ralraRex.Client.Core.Controls.AddItemsHelper<CALCULATION_CARD_ITEM>
        {
            protected override bool IsDuplicate(CALCULATION_CARD_ITEM sourceItem, CALCULATION_CARD_ITEM newItem)
            {
                return sourceItem.IdGoods == newItem.IdGoods;
            }

            protected override decimal GetItemQuantity(CALCULATION_CARD_ITEM item)
            {
                return 0;
            }

            protected override void SetItemQuantity(CALCULATION_CARD_ITEM item, decimal quantity)
            {
            }

            protected override void CalculateItem(CALCULATION_CARD_ITEM editingItem, CALCULATION_CARD_ITEM newItem,
                                                  EEditMode itemEditMode)
            {
            }

            protected override ralraRex.Client.Core.Controls.ValuesChangedEventArgs ValuesChangedArgs
            {
                get { return null; }
            }
        }

        private void AddItems(List<DataRowItem> goods)
        {
            // EditObject must be a CALCULATION_CARD; the cast throws otherwise.
            CALCULATION_CARD cc = (CALCULATION_CARD)EditObject;
            var items = LoadGoods(goods);

            var helper = new AddItemsHelperCalculationCardItem();
            List<CALCULATION_CARD_ITEM> added;

            // Appends to cc.Items itself; added receives the items the helper reports, and these
            // are selected in the grid afterwards.
            helper.AddItems(cc.Items, items, out added);

            // Rebinding comes before SelectItems so that the new items already have grid rows to
            // select.
            RefreshForm(CalculationCardFormAction.ItemsAdded);

            ralraRex.Client.Core.Controls.ralraRexSearchPanel.SelectItems(tecItems, added);
        }

        private List<CALCULATION_CARD_ITEM> LoadGoods(List<DataRowItem> goods)
        {
            List<CALCULATION_CARD_ITEM> result = new List<CALCULATION_CARD_ITEM>();
            foreach (var item in goods)
            {
                // One controller load per picked goods row, keyed by its Id, in the order of
                // selection.
                result.Add(((CalculationCardController)_controller).LoadItem(item.Id));
            }

            return result;
        }

        private enum CalculationCardFormAction
        {
            ItemsDeleted,
            ItemsAdded,
            ItemChanged
        }

        private void OnDelItem(object sender, System.EventArgs e)
        {
            // ToArray takes the selection in full first, because GetSelectedItems reads
            // SelectedRows lazily and removing from Items while enumerating would change that
            // collection mid-loop.
            var selectedItems = GetSelectedItems().ToArray();

            foreach (var calculationCardItem in selectedItems)
            {
                ((CALCULATION_CARD)EditObject).Items.Remove(calculationCardItem);
            }

            RefreshForm(CalculationCardFormAction.ItemsDeleted);
        }

        public IEnumerable<CALCULATION_CARD_ITEM> GetSelectedItems()
        {
            // Each selected row's DataBoundItem is cast to CALCULATION_CARD_ITEM, in the order of
            // the grid's SelectedRows.
            foreach (DataGridViewRow row in tecItems.DataGridView.SelectedRows)
                yield return (CALCULATION_CARD_ITEM)row.DataBoundItem;
        }

        private void RefreshForm(CalculationCardFormAction a)
        {
            // Added and deleted items change the list, so they rebind it in full; ItemChanged
            // refreshes only the BindingSource's current item. That is enough because both scaling
            // ratio paths edit the Current item.
            switch (a)
            {
                case CalculationCardFormAction.ItemsDeleted:
                    tecItems.BindingSource.ResetBindings(false);
                    SetControlsState();
                    break;
                case CalculationCardFormAction.ItemsAdded:
                    tecItems.BindingSource.ResetBindings(false);
                    SetControlsState();
                    break;
                case CalculationCardFormAction.ItemChanged:
                    tecItems.BindingSource.ResetCurrentItem();
                    SetControlsState();
                    break;
            }
        }

        private void SetContextMenuState()
        {
            bool b = CanModify;
            tsbAdd.Enabled = tsmiAdd.Enabled = b;
            // Add needs only CanModify; Delete also needs at least one selected row, so it turns
            // off once the selection is empty.
            tsbDel.Enabled = tsmiDel.Enabled = b && tecItems.DataGridView.SelectedRows.Count > 0;
        }

        void OnSelectionChanged(object sender, System.EventArgs e)
        {
            // Keeps Delete enabled only while rows are selected.
            SetContextMenuState();
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);

            // Swaps the grid's default context menu items for the two add and delete items.
            tecItems.ContextMenuGrid.Items.Clear();
            tecItems.ContextMenuGrid.Items.AddRange(new ToolStripItem[] { tsmiAdd, tsmiDel });

            // Full-row selection with multi-select fills SelectedRows when cells are clicked, and
            // delete depends on that.
            tecItems.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            tecItems.DataGridView.MultiSelect = true;
            tecItems.DataGridView.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;

            // Run in OnLoad rather than the constructor so the grid's columns already exist.
            BindScalingRatioSelect();
        }

        private void BindScalingRatioSelect()
        {
            foreach (object o in tecItems.DataGridView.Columns)
            {
                DataGridViewPopupColumn column = o as DataGridViewPopupColumn;
                // Only a popup column bound to the ScalingRatio property gets the Find and Clear
                // handling.
                if (column != null && column.DataPropertyName == "ScalingRatio")
                {
                    column.ActionButtonClick += OnPopupColumnButtonClick;
                }
            }
        }

        private void OnPopupColumnButtonClick(object sender, ActionButtonEventArgs e)
        {
            // Action types other than Find and Clear are ignored.
            switch (e.ActionType)
            {
                case EButtonActionType.Find:
                    OnSelectScalingRatio();
                    break;
                case EButtonActionType.Clear:
                    OnClearScalingRatio();
                    break;
            }
        }

        void OnClearScalingRatio()
        {
            if (!CanModify) return;

            // Acts on the BindingSource's current row, not on the multi-row selection.
            CALCULATION_CARD_ITEM cci = tecItems.BindingSource.Current as CALCULATION_CARD_ITEM;
            if (cci == null) return;

            ClearScalingRatio(cci);
        }

        private void ClearScalingRatio(CALCULATION_CARD_ITEM cci)
        {
            // Id 0 with a null name is how an item is marked as having no scaling ratio.
            cci.IdScalingRatio = 0;
            cci.ScalingRatio = null;

            RefreshForm(CalculationCardFormAction.ItemChanged);
        }

        void OnSelectScalingRatio()
        {
            if (!CanModify) return;

            CALCULATION_CARD_ITEM cci = tecItems.BindingSource.Current as CALCULATION_CARD_ITEM;
            if (cci == null) return;

            SelectScalingRatio(cci);
        }

        private void SelectScalingRatio(CALCULATION_CARD_ITEM cci)
        {
            // The plugin view is disposed when this using block ends, after Show returns.
            using (var pluginFormView = AppManager.GetPluginView("SCALING_RATIO"))
            {
                var ratioPluginComponentComponent =
                    pluginFormView.FindControl(typeof(ScalingRatioPluginComponent)) as ScalingRatioPluginComponent;

                // Throws when the SCALING_RATIO view holds no ScalingRatioPluginComponent, so no
                // window opens.
                if (ratioPluginComponentComponent == null)
                    throw new System.Exception("Не найден ScalingRatioPluginComponent");

                ratioPluginComponentComponent.IdGoods = cci.IdGoods;
                // The closure captures cci, so the chosen ratio goes to the item that was current
                // at the click even if the grid's current row moves later.
                pluginFormView.Selected += (selectedView, pluginFormViewSelectedArgs) =>
                {
                    IGridController g = ((PluginFormView)selectedView).Grid(0);
                    DataRowItem selectedScalingRatio = new DataRowItem(g, g.SelectedRow());

                    ChangeSelectRatio(cci, selectedScalingRatio);
                };
                // Single mode matches the handler, which reads just one SelectedRow.
                pluginFormView.Show(ESelectMode.Single);
            }
        }

        private void ChangeSelectRatio(CALCULATION_CARD_ITEM cci, DataRowItem item)
        {
            // Keeps both the ratio's Id and its display text on the item, so the grid can show the
            // name without a lookup.
            cci.IdScalingRatio = item.Id;
            cci.ScalingRatio = item.Text;
            RefreshForm(CalculationCardFormAction.ItemChanged);
        }

        public void Object2Control(IBusinessObject editObject)
        {
            // Header fields are copied into the controls, but the grid is bound to p.Items itself,
            // so add, delete and cell edits change the object at once and Control2Object does not
            // copy them back.
            CALCULATION_CARD p = (CALCULATION_CARD)editObject;

            teName.Text = p.Name;
            seProducer.Id = p.IdProducer;
            seTaxType.Id = p.IdTaxType;
            nbBestBeforeQtyDays.Value = p.BestBeforeDays;
            nbTariff.Value = p.Tariff;
            nbExitQty.Value = p.ExitQty;
            nbAdpriceSal.Value = p.AdpriceSal;
            chkIndividualRecipe.Checked = p.IsIndividualRecipe;
            tecItems.DataSource = p.Items;
        }

        public void SetControlsState(bool canModify)
        {
            teName.Enabled = canModify;
            // Producer stays disabled whatever canModify is, so it can only change through
            // Object2Control.
            seProducer.Enabled = false;
            seTaxType.Enabled = canModify;
            nbBestBeforeQtyDays.Enabled = canModify;
            nbTariff.Enabled = canModify;
            nbExitQty.Enabled = canModify;
            nbAdpriceSal.Enabled = canModify;
            chkIndividualRecipe.Enabled = canModify;
            // Also brings the add and delete commands in line with CanModify.
            SetContextMenuState();
        }

        public void Control2Object(IBusinessObject editObject)
        {
            // Writes back header fields only; Items already holds the grid's changes.
            var p = (CALCULATION_CARD)editObject;

            p.Name = teName.Text;
            p.IdProducer = seProducer.Id;
            p.IdTaxType = seTaxType.Id;
            // The decimal to int cast drops any fraction, and a value outside int range throws
            // OverflowException.
            p.BestBeforeDays = (int)nbBestBeforeQtyDays.Value;
            p.Tariff = nbTariff.Value;
            p.ExitQty = (int)nbExitQty.Value;
            p.AdpriceSal = nbAdpriceSal.Value;
            p.IsIndividualRecipe = chkIndividualRecipe.Checked;
        }

        public bool ValidateObject(IBusinessObject editObject)
        {
            // Validation is left wholly to the controller.
            return ((CalculationCardController)_controller).ValidateObject(editObject);
        }

        public string DocumentType
        {
            // Same caption as the form's Text.
            get { return "Калькуляционная карточка"; }
        }

        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit dispose, before the base form cleans up.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalculationCardForm));
            this.panel2 = new System.Windows.Forms.Panel();
            this.chkIndividualRecipe = new System.Windows.Forms.CheckBox();
            this.nbAdpriceSal = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.label4 = new System.Windows.Forms.Label();
            this.nbExitQty = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.label3 = new System.Windows.Forms.Label();
            this.nbTariff = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.label2 = new System.Windows.Forms.Label();
            this.nbBestBeforeQtyDays = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.label1 = new System.Windows.Forms.Label();
            this.seTaxType = new ralraRex.Dictionary.Client.DictionaryControl.ucTaxTypeSelect();
            this.ralraRexLabel9 = new System.Windows.Forms.Label();
            this.seProducer = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
            this.teName = new System.Windows.Forms.TextBox();
            this.ralraRexLabel5 = new System.Windows.Forms.Label();
            this.ralraRexLabel1 = new System.Windows.Forms.Label();
            this.tsbAdd = new System.Windows.Forms.ToolStripButton();
            this.tsbDel = new System.Windows.Forms.ToolStripButton();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tecItems = new ralraRex.MetaData.Core.MetaGe.TableEditorControl();
            this.pBottom.SuspendLayout();
            this.panel2.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // bOK
            // 
            this.bOK.Location = new System.Drawing.Point(473, 3);
            // 
            // bCancel
            // 
            this.bCancel.Location = new System.Drawing.Point(548, 3);
            // 
            // bSave
            // 
            this.bSave.Location = new System.Drawing.Point(398, 3);
            // 
            // pBottom
            // 
            this.pBottom.Location = new System.Drawing.Point(0, 457);
            this.pBottom.Size = new System.Drawing.Size(626, 29);
            this.pBottom.TabIndex = 2;
            // 
            // bPrev
            // 
            this.bPrev.Location = new System.Drawing.Point(230, 3);
            // 
            // bNext
            // 
            this.bNext.Location = new System.Drawing.Point(314, 3);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.chkIndividualRecipe);
            this.panel2.Controls.Add(this.nbAdpriceSal);
            this.panel2.Controls.Add(this.label4);
            this.panel2.Controls.Add(this.nbExitQty);
            this.panel2.Controls.Add(this.label3);
            this.panel2.Controls.Add(this.nbTariff);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.nbBestBeforeQtyDays);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.seTaxType);
            this.panel2.Controls.Add(this.ralraRexLabel9);
            this.panel2.Controls.Add(this.seProducer);
            this.panel2.Controls.Add(this.teName);
            this.panel2.Controls.Add(this.ralraRexLabel5);
            this.panel2.Controls.Add(this.ralraRexLabel1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(626, 111);
            this.panel2.TabIndex = 0;
            // 
            // chkIndividualRecipe
            // 
            this.chkIndividualRecipe.AutoSize = true;
            this.chkIndividualRecipe.Location = new System.Drawing.Point(222, 88);
            this.chkIndividualRecipe.Name = "chkIndividualRecipe";
            this.chkIndividualRecipe.Size = new System.Drawing.Size(151, 17);
            this.chkIndividualRecipe.TabIndex = 15;
            this.chkIndividualRecipe.Text = "Индивидуальный рецепт";
            this.chkIndividualRecipe.UseVisualStyleBackColor = true;
            // 
            // nbAdpriceSal
            // 
            this.nbAdpriceSal.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.nbAdpriceSal.DecimalPlaces = 2;
            this.nbAdpriceSal.DecimalSeparator = ',';
            this.nbAdpriceSal.Location = new System.Drawing.Point(160, 85);
            this.nbAdpriceSal.MaxLength = 19;
            this.nbAdpriceSal.Name = "nbAdpriceSal";
            this.nbAdpriceSal.Positive = true;
            this.nbAdpriceSal.Size = new System.Drawing.Size(55, 20);
            this.nbAdpriceSal.TabIndex = 13;
            this.nbAdpriceSal.Text = "0,00";
            this.nbAdpriceSal.ThousandSeparator = ' ';
            this.nbAdpriceSal.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Normal;
            this.nbAdpriceSal.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label4
            // 
            this.label4.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label4.Location = new System.Drawing.Point(15, 88);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(139, 13);
            this.label4.TabIndex = 12;
            this.label4.Text = "Наценка по умолчанию,%:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // nbExitQty
            // 
            this.nbExitQty.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.nbExitQty.DecimalPlaces = 0;
            this.nbExitQty.DecimalSeparator = ',';
            this.nbExitQty.Location = new System.Drawing.Point(539, 59);
            this.nbExitQty.MaxLength = 19;
            this.nbExitQty.Name = "nbExitQty";
            this.nbExitQty.Positive = true;
            this.nbExitQty.Size = new System.Drawing.Size(75, 20);
            this.nbExitQty.TabIndex = 11;
            this.nbExitQty.Text = "0";
            this.nbExitQty.ThousandSeparator = ' ';
            this.nbExitQty.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Normal;
            this.nbExitQty.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label3.Location = new System.Drawing.Point(476, 62);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(57, 13);
            this.label3.TabIndex = 10;
            this.label3.Text = "Выход ед:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // nbTariff
            // 
            this.nbTariff.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.nbTariff.DecimalPlaces = 2;
            this.nbTariff.DecimalSeparator = ',';
            this.nbTariff.Location = new System.Drawing.Point(380, 59);
            this.nbTariff.MaxLength = 19;
            this.nbTariff.Name = "nbTariff";
            this.nbTariff.Positive = true;
            this.nbTariff.Size = new System.Drawing.Size(75, 20);
            this.nbTariff.TabIndex = 9;
            this.nbTariff.Text = "0,00";
            this.nbTariff.ThousandSeparator = ' ';
            this.nbTariff.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Normal;
            this.nbTariff.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label2.Location = new System.Drawing.Point(219, 62);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(155, 13);
            this.label2.TabIndex = 8;
            this.label2.Text = "Тариф на изготовление 1 ед:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // nbBestBeforeQtyDays
            // 
            this.nbBestBeforeQtyDays.DecimalPlaces = 0;
            this.nbBestBeforeQtyDays.DecimalSeparator = ',';
            this.nbBestBeforeQtyDays.Location = new System.Drawing.Point(140, 59);
            this.nbBestBeforeQtyDays.MaxLength = 19;
            this.nbBestBeforeQtyDays.Name = "nbBestBeforeQtyDays";
            this.nbBestBeforeQtyDays.Positive = true;
            this.nbBestBeforeQtyDays.Size = new System.Drawing.Size(75, 20);
            this.nbBestBeforeQtyDays.TabIndex = 7;
            this.nbBestBeforeQtyDays.Text = "0";
            this.nbBestBeforeQtyDays.ThousandSeparator = ' ';
            this.nbBestBeforeQtyDays.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Normal;
            this.nbBestBeforeQtyDays.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label1.Location = new System.Drawing.Point(15, 62);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(119, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "Срок годности в днях:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // seTaxType
            // 
            this.seTaxType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.seTaxType.ClearTextOnValidatingIfValueIsEmpty = true;
            this.seTaxType.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.GT;
            this.seTaxType.FocusAfterSelectEntity = true;
            this.seTaxType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.seTaxType.Location = new System.Drawing.Point(500, 31);
            this.seTaxType.Name = "seTaxType";
            this.seTaxType.PluginMnemocode = "TAX_TYPE";
            this.seTaxType.SelectNextControlAfterSelectEntity = false;
            this.seTaxType.Size = new System.Drawing.Size(114, 20);
            this.seTaxType.TabIndex = 5;
            this.seTaxType.UseEnterToOpenPlugin = true;
            this.seTaxType.UseSpaceToOpenPlugin = true;
            // 
            // ralraRexLabel9
            // 
            this.ralraRexLabel9.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ralraRexLabel9.AutoSize = true;
            this.ralraRexLabel9.Location = new System.Drawing.Point(421, 34);
            this.ralraRexLabel9.Name = "ralraRexLabel9";
            this.ralraRexLabel9.Size = new System.Drawing.Size(73, 13);
            this.ralraRexLabel9.TabIndex = 4;
            this.ralraRexLabel9.Text = "Ставка НДС:";
            this.ralraRexLabel9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // seProducer
            // 
            this.seProducer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.seProducer.ClearTextOnValidatingIfValueIsEmpty = true;
            this.seProducer.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.GT;
            this.seProducer.Enabled = false;
            this.seProducer.FocusAfterSelectEntity = true;
            this.seProducer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.seProducer.Location = new System.Drawing.Point(105, 31);
            this.seProducer.Name = "seProducer";
            this.seProducer.PluginMnemocode = "PRODUCER";
            this.seProducer.SelectNextControlAfterSelectEntity = false;
            this.seProducer.Size = new System.Drawing.Size(310, 20);
            this.seProducer.TabIndex = 3;
            this.seProducer.UseEnterToOpenPlugin = true;
            this.seProducer.UseSpaceToOpenPlugin = true;
            // 
            // teName
            // 
            this.teName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.teName.BackColor = System.Drawing.SystemColors.Window;
            this.teName.Location = new System.Drawing.Point(105, 5);
            this.teName.Name = "teName";
            this.teName.Size = new System.Drawing.Size(509, 20);
            this.teName.TabIndex = 1;
            // 
            // ralraRexLabel5
            // 
            this.ralraRexLabel5.AutoSize = true;
            this.ralraRexLabel5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.ralraRexLabel5.Location = new System.Drawing.Point(12, 34);
            this.ralraRexLabel5.Name = "ralraRexLabel5";
            this.ralraRexLabel5.Size = new System.Drawing.Size(89, 13);
            this.ralraRexLabel5.TabIndex = 2;
            this.ralraRexLabel5.Text = "Производитель:";
            this.ralraRexLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ralraRexLabel1
            // 
            this.ralraRexLabel1.AutoSize = true;
            this.ralraRexLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.ralraRexLabel1.Location = new System.Drawing.Point(10, 8);
            this.ralraRexLabel1.Name = "ralraRexLabel1";
            this.ralraRexLabel1.Size = new System.Drawing.Size(86, 13);
            this.ralraRexLabel1.TabIndex = 0;
            this.ralraRexLabel1.Text = "Наименование:";
            this.ralraRexLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tsbAdd
            // 
            this.tsbAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbAdd.Image = ((System.Drawing.Image)(resources.GetObject("tsbAdd.Image")));
            this.tsbAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAdd.Name = "tsbAdd";
            this.tsbAdd.Size = new System.Drawing.Size(23, 22);
            this.tsbAdd.Text = "Добавить";
            this.tsbAdd.Click += new System.EventHandler(this.OnAddItem);
            // 
            // tsbDel
            // 
            this.tsbDel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbDel.Image = ((System.Drawing.Image)(resources.GetObject("tsbDel.Image")));
            this.tsbDel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbDel.Name = "tsbDel";
            this.tsbDel.Size = new System.Drawing.Size(23, 22);
            this.tsbDel.Text = "Удалить";
            this.tsbDel.Click += new System.EventHandler(this.OnDelItem);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbAdd,
            this.tsbDel});
            this.toolStrip1.Location = new System.Drawing.Point(0, 111);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(626, 25);
            this.toolStrip1.TabIndex = 3;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tecItems
            // 
            this.tecItems.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.tecItems.DataSource = null;
            this.tecItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tecItems.Location = new System.Drawing.Point(0, 136);
            this.tecItems.Mnemocode = "CALCULATION_CARD_ITEM";
            this.tecItems.Name = "tecItems";
            this.tecItems.ObjectList = null;
            this.tecItems.SearchingEnabled = true;
            this.tecItems.Size = new System.Drawing.Size(626, 321);
            this.tecItems.TabIndex = 1;
            // 
            // CalculationCardForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(626, 486);
            this.Controls.Add(this.tecItems);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.panel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.Name = "CalculationCardForm";
            this.Text = "Калькуляционная карточка";
            this.Controls.SetChildIndex(this.panel2, 0);
            this.Controls.SetChildIndex(this.toolStrip1, 0);
            this.Controls.SetChildIndex(this.pBottom, 0);
            this.Controls.SetChildIndex(this.tecItems, 0);
            this.pBottom.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}

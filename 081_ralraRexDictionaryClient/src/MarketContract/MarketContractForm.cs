/*
 * Provides the editing form for a market contract, built on BaseForm. The constructor fills the
 * enum combo boxes and creates context-menu items that copy the goods, members and suppliers
 * toolbar buttons. It also attaches lookup behaviour to the three search text boxes and subscribes
 * to the load, selection and edit events of the three table editors. Goods are added through a
 * multi-select GOODS2 lookup plugin whose chosen rows go into the contract's GoodsValue list;
 * deleting removes the selected rows from that list. After each change the goods grid is rebound
 * and the control states are refreshed, and FillColumn can set one numeric property on every goods
 * row at once.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraWaitForm;
using ralraRex.Client.Core.Controls;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Controls;
using ralraRex.Dictionary.Client.MarketContract.Enums;
using ralraRex.Dictionary.Client.MarketContract.Goods;
using ralraRex.Dictionary.Client.MarketContract.SubEntities;
using ralraRex.Dictionary.Client.MarketContract.Utils;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.MetaGe;

namespace ralraRex.Dictionary.Client.MarketContract
{
    public partial class MarketContractForm : BaseForm, IBaseFormMethods
    {
        #region Поля, свойства, конструкторы
        private const string fillMenuCaption = "Заполнить...";
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbName;
        private MetaData.Controls.DateControl dtpDateFrom;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private MetaData.Controls.DateControl dtpDateTo;
        private System.Windows.Forms.Label label4;
        private MetaPluginDictionarySelectControl mpsOrganizer;
        private System.Windows.Forms.Label label5;
        private MetaData.Controls.DateControl dtpDate;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tpGoods;
        private TableEditorControl tecGoods;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tsbAddGoods;
        private System.Windows.Forms.ToolStripButton tsbDelGoods;
        private System.Windows.Forms.Label label7;
        private EnumComboBox cbOrganizerType;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox tbNumber;
        private System.Windows.Forms.Label label10;
        private EnumComboBox cbContractType;
        private ralraRexNumericBox nbPriority;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private EnumComboBox cbProvisorBonusUnit;
        private System.Windows.Forms.TabPage tpMembers;
        private TableEditorControl tecMembers;
        private System.Windows.Forms.ToolStrip toolStrip5;
        private System.Windows.Forms.ToolStripButton tsbAddMember;
        private System.Windows.Forms.ToolStripButton tsbDelMember;
        private System.Windows.Forms.TabPage tpPlan;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.TextBox tbMembers;
        private System.Windows.Forms.TextBox tbGoods;
        /// <summary>
        /// Created once in the constructor and reused: OnGoodsLoad puts these two items back into
        /// the goods grid context menu each time the editor loads, and SetContextMenuState keeps
        /// their Enabled flag equal to the matching toolbar button's.
        /// </summary>
        private readonly System.Windows.Forms.ToolStripItem _tsmiAddGoods;
        private readonly System.Windows.Forms.ToolStripItem _tsmiDelGoods;
        private readonly System.Windows.Forms.ToolStripItem _tsmiAddMember;
        private readonly System.Windows.Forms.ToolStripItem _tsmiDelMember;
        /// <summary>
        /// Attaches lookup actions to a text box: its Select event opens the matching picker with
        /// the typed text, and its Clear event empties the box.
        /// </summary>
        private readonly SelectBehavior _membersSelectBehavior;
        private readonly SelectBehavior _goodsSelectBehavior;
        private System.Windows.Forms.TabPage tpSuppliers;
        private TableEditorControl tecSuppliers;
        private System.Windows.Forms.TextBox tbSupplier;
        private System.Windows.Forms.ToolStrip toolStrip3;
        private System.Windows.Forms.ToolStripButton tsbAddSupplier;
        private System.Windows.Forms.ToolStripButton tsbDelSupplier;
        private readonly System.Windows.Forms.ToolStripItem _tsmiAddSupplier;
        private readonly System.Windows.Forms.ToolStripItem _tsmiDelSupplier;
        private readonly SelectBehavior _suppliersSelectBehavior;
        private ralraRexNumericBox nbPctPrePurchaseSum;
        private System.Windows.Forms.Label label15;
        private ralraRexNumericBox nbPctPurchaseSum;
        private System.Windows.Forms.Label label14;
        private ralraRexNumericBox nbFactPurchaseSum;
        private System.Windows.Forms.Label label13;
        private ralraRexNumericBox nbPlanPurchaseSum;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button bRefreshFactPurchaseSum;
        private ralraRexNumericBox nbSaleBonusProg;
        private System.Windows.Forms.Label label17;
        private ralraRexNumericBox nbSaleBonusFact;
        private System.Windows.Forms.Label label21;
        private ralraRexNumericBox nbSaleBonusPlan;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label23;
        private EnumComboBox cbSaleBonusUnit;
        private System.Windows.Forms.Button bSaleBonusRefresh;
        private ralraRexNumericBox nbPurchaseBonusProg;
        private System.Windows.Forms.Label label20;
        private ralraRexNumericBox nbPurchaseBonusFact;
        private System.Windows.Forms.Label label19;
        private ralraRexNumericBox nbPurchaseBonusPlan;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Button bPurchaseBonusRefresh;
        private System.Windows.Forms.TabPage tabPageEessentialElements;
        private DevExpress.XtraEditors.MemoEdit memoEditComment;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button bRefreshFactSaleSum;
        private ralraRexNumericBox nbPctPreSaleSum;
        private System.Windows.Forms.Label label24;
        private ralraRexNumericBox nbPctSaleSum;
        private System.Windows.Forms.Label label25;
        private ralraRexNumericBox nbFactSaleSum;
        private System.Windows.Forms.Label label26;
        private ralraRexNumericBox nbPlanSaleSum;
        private System.Windows.Forms.Label label27;
        private EnumComboBox enumComboBoxContractBy;
        /// <summary>
        /// Created in the field initializer, so the menu already exists before InitializeComponent
        /// runs in the constructor.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip contextMenuForPlan = new ContextMenuStrip();
        private DevExpress.XtraNavBar.NavBarControl navBarControlStatistics;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroupPurchaseSum;
        private DevExpress.XtraNavBar.NavBarGroupControlContainer navBarGroupControlContainerPurchaseSum;
        private DevExpress.XtraNavBar.NavBarGroupControlContainer navBarGroupControlContainerSales;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroupSaleSum;
        private DevExpress.XtraNavBar.NavBarGroupControlContainer navBarGroupControlContainerPurchaseBonus;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroupPurchaseBonus;
        private DevExpress.XtraNavBar.NavBarGroupControlContainer navBarGroupControlContainerSaleBonus;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroupSaleBonus;
        private DevExpress.XtraNavBar.NavBarItem navBarItem1;
        private DevExpress.XtraEditors.SimpleButton simpleButtonShowChart;
        private DevExpress.Utils.DefaultToolTipController defaultToolTipController1;
        /// <summary>
        /// Help texts shown for plan parameters; the quantity text refers to packages and the sum
        /// text to roubles.
        /// </summary>
        private readonly string purchaseQtyHelpString = "Количество товара для каждого участника, в упаковках.";

        private readonly string purchaseSumHelpString =
            "Сумма выполнения плана для каждого участника, в рублях.";
        /// <summary>
        /// Format template with one placeholder, into which a unit phrase such as
        /// planBonusUnitForBySummString can be inserted.
        /// </summary>
        private readonly string planBonusHelpString = "Бонус за выполнение плана, в {0}.";
        private readonly string planBonusUnitForBySummString = "процентах от суммы";
        private DevExpress.XtraNavBar.NavBarGroupControlContainer navBarGroupControlContainerContractorBonus;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroupContractorBonus;
        private DevExpress.XtraNavBar.NavBarItem navBarItem2;
        private ralraRexNumericBox ralraRexNumericBoxContractorBonus;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Button buttonContractorBonusSettings;
        /// <summary>
        /// Starts as an empty list when the form is built, so code that reads it before anything is
        /// added sees no entries rather than null.
        /// </summary>
        private List<MarketContractContractorBonus> unsavedContractorBonus = new List<MarketContractContractorBonus>();
        private EnumComboBox enumComboBoxBackMargin;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Button bContractorBonusRefresh;
        private ProgressPanel progressPanelPurchasesSum;
        private ProgressPanel progressPanelSalesSum;
        private ProgressPanel progressPanelPurchasesBonus;
        private ProgressPanel progressPanelSalesBonus;
        private ProgressPanel progressPanelContractorBous;
        private DevExpress.XtraEditors.PanelControl panelControlPlanParameters;
        private DevExpress.XtraEditors.SimpleButton simpleButtonCalcPlanSaleQty;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.GroupControl groupControlHelp;
        private DevExpress.XtraEditors.MemoEdit memoEditPlanParameterHelp;
        /// <summary>
        /// Starts empty, so no goods column counts as hidden until names are added.
        /// </summary>
        private List<string> hiddenGoodsColumns = new List<string>();
        private System.Windows.Forms.ToolStripButton toolStripButtonAddGroup;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private DevExpress.XtraEditors.PopupContainerControl popupContainerControlUnitSettings;
        private DevExpress.XtraEditors.PopupContainerEdit popupContainerEditUnitSettings;
        private DevExpress.XtraEditors.GridLookUpEdit gridLookUpEditPlanParam;
        private DevExpress.XtraGrid.Views.Grid.GridView gridLookUpEdit2View;
        private System.Windows.Forms.BindingSource bindingSourceSumAndBonusPlanParameter;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControlPlanParam;
        private DevExpress.XtraEditors.GridLookUpEdit gridLookUpEdit100PlanPercent;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView100PlanPercent;
        private DevExpress.XtraEditors.LabelControl labelControl100PlanPercent;
        private DevExpress.XtraEditors.LabelControl labelControlPlanValue;
        private DevExpress.XtraEditors.SimpleButton simpleButtonRefreshPlanPercent;
        private DevExpress.XtraEditors.LabelControl labelControlPlanPerc;
        private EnumComboBox cbBonusUnitForPurchase;
        private System.Windows.Forms.Label label31;
        private MetaData.Controls.DateControl dcDateTo;
        private System.Windows.Forms.Label lbDateTo;
        private MetaData.Controls.DateControl dcDateFrom;
        private DevExpress.XtraEditors.LabelControl lbDateFrom;
        private DevExpress.XtraGrid.GridControl gcPlanParameter;
        private DevExpress.XtraGrid.Views.Grid.GridView gvPlanParameter;
        private DevExpress.XtraGrid.Columns.GridColumn colSaleSumPlanMemberName;
        private DevExpress.XtraGrid.Columns.GridColumn colSaleSumPlanSumm;
        private DevExpress.XtraGrid.GridControl gridControl4PurchaseSumParam;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView4PurchaseSumParam;
        private DevExpress.XtraGrid.Columns.GridColumn colMemberName;
        private DevExpress.XtraGrid.Columns.GridColumn colSumm1;
        private DevExpress.XtraGrid.Columns.GridColumn colBonus1;
        private DevExpress.XtraGrid.Columns.GridColumn colSumm2;
        private DevExpress.XtraGrid.Columns.GridColumn colBonus2;
        private DevExpress.XtraGrid.Columns.GridColumn colSumm3;
        private DevExpress.XtraGrid.Columns.GridColumn colBonus3;
        private System.Windows.Forms.DataGridView dgvPlan;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvcGoodsBarCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvcGoodsCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvcGoodsName;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvcGoodsProducer;
        private System.Windows.Forms.BindingSource bindingSourceSaleSumPlanParameter;
        #endregion

        public MarketContractForm()
        {

            // InitializeComponent must come first, because every following line reads or
            // subscribes to controls that it creates.
            InitializeComponent();

            #region инициализация списков для объектов контроля Combo
            // Each AddItems call fills a combo box with the members of the given enum type;
            // initPlanParamsCombo then sets up the plan parameter selector.
            cbContractType.AddItems<ContractType>();
            enumComboBoxContractBy.AddItems<ContractBy>();
            enumComboBoxBackMargin.AddItems<BackMarginCalcType>();
            cbBonusUnitForPurchase.AddItems<BonusUnitForPurchase>();
            cbOrganizerType.AddItems<OrganizerType>();
            cbProvisorBonusUnit.AddItems<ProvisorBonusUnit>();
            cbSaleBonusUnit.AddItems<BonusUnit>();
            initPlanParamsCombo();
            #endregion

            // The menu item copies the toolbar button's text and image and calls the same handler,
            // so the context menu and the toolbar run the same action. This only works after
            // InitializeComponent has set the button's Text and Image.
            _tsmiAddGoods = new ToolStripMenuItem(tsbAddGoods.Text,
                                                 tsbAddGoods.Image,
                                                 OnAddGoods,
                                                 Keys.Insert);
            // Goods, members and suppliers each get a Delete shortcut, and their Add items each
            // use Insert. These items sit in separate grid context menus, so the same keys can be
            // reused.
            _tsmiDelGoods = new ToolStripMenuItem(tsbDelGoods.Text,
                                                 tsbDelGoods.Image,
                                                 OnDelGoods,
                                                 Keys.Delete);
            _goodsSelectBehavior = new SelectBehavior(tbGoods);
            // The typed text is passed to the picker as the goods name filter.
            _goodsSelectBehavior.Select += (sender, e) => SelectGoods(tbGoods.Text);
            _goodsSelectBehavior.Clear  += (sender, e) => tbGoods.Text = null;
            tbGoods.KeyDown += (o, e) =>
            {
                // Pressing Enter in the search box starts the lookup directly. Setting
                // SuppressKeyPress stops the key from being passed on to the text box.
                if (e.KeyData == Keys.Return)
                {
                    e.SuppressKeyPress = true;
                    SelectGoods(tbGoods.Text);
                }
            };

            // Same pattern as for goods: the member menu items mirror tsbAddMember and
            // tsbDelMember, and the text box starts SelectMember.
            _tsmiAddMember = new ToolStripMenuItem(tsbAddMember.Text,
                                                 tsbAddMember.Image,
                                                 OnAddMember,
                                                 Keys.Insert);
            _tsmiDelMember = new ToolStripMenuItem(tsbDelMember.Text,
                                                 tsbDelMember.Image,
                                                 OnDelMember,
                                                 Keys.Delete);
            _membersSelectBehavior = new SelectBehavior(tbMembers);
            _membersSelectBehavior.Select += (sender, e) => SelectMember(tbMembers.Text);
            _membersSelectBehavior.Clear  += (sender, e) => tbMembers.Text = null;
            tbMembers.KeyDown += (o, e) =>
            {
                if (e.KeyData == Keys.Return)
                {
                    e.SuppressKeyPress = true;
                    SelectMember(tbMembers.Text);
                }
            };

            // Same pattern again for suppliers. The supplier grid also gets its own CellFormatting
            // handler below.
            _tsmiAddSupplier = new ToolStripMenuItem(tsbAddSupplier.Text,
                                                 tsbAddSupplier.Image,
                                                 OnAddSupplier,
                                                 Keys.Insert);
            _tsmiDelSupplier = new ToolStripMenuItem(tsbDelSupplier.Text,
                                                 tsbDelSupplier.Image,
                                                 OnDelSupplier,
                                                 Keys.Delete);
            _suppliersSelectBehavior = new SelectBehavior(tbSupplier);
            _suppliersSelectBehavior.Select += (sender, e) => SelectSupplier(tbSupplier.Text);
            _suppliersSelectBehavior.Clear  += (sender, e) => tbSupplier.Text = null;
            tbSupplier.KeyDown += (o, e) =>
            {
                if (e.KeyData == Keys.Return)
                {
                    e.SuppressKeyPress = true;
                    SelectSupplier(tbSupplier.Text);
                }
            };

            // Load installs the context menu. SelectionChanged refreshes the Add/Delete enabled
            // states, BeginEdit blocks editing on a read-only form, and EndEdit repaints the
            // editor.
            tecGoods.Load += OnGoodsLoad;
            tecGoods.DataGridView.SelectionChanged += OnGoodsSelectionChanged;
            tecGoods.GridCellBeginEdit += OnGoodsBeginEdit;
            tecGoods.GridCellEndEdit += OnGoodsEndEdit;

            tecMembers.Load += OnMembersLoad;
            tecMembers.DataGridView.SelectionChanged += OnMembersSelectionChanged;
            tecMembers.GridCellBeginEdit += OnMemberBeginEdit;
            tecMembers.GridCellEndEdit += OnMemberEndEdit;

            tecSuppliers.Load += OnSuppliersLoad;
            tecSuppliers.DataGridView.SelectionChanged += OnSuppliersSelectionChanged;
            tecSuppliers.GridCellBeginEdit += OnSupplierBeginEdit;
            tecSuppliers.GridCellEndEdit += OnSupplierEndEdit;
            tecSuppliers.DataGridView.CellFormatting += OnSupplierCellFormatting;
        }

        #region Отработка контекстного меню
        /// <summary>
        /// The chained assignment sets each menu item and its toolbar button to the same value. Add
        /// depends only on CanModify. Delete also needs at least one selected row: for example,
        /// with CanModify true and nothing selected, Add is enabled and Delete is disabled.
        /// </summary>
        private void SetContextMenuState()
        {
            _tsmiAddGoods.Enabled = tsbAddGoods.Enabled = CanModify;
            _tsmiDelGoods.Enabled = tsbDelGoods.Enabled = CanModify && this.tecGoods.DataGridView.SelectedRows.Count > 0;

            _tsmiAddMember.Enabled = tsbAddMember.Enabled = CanModify;
            _tsmiDelMember.Enabled = tsbDelMember.Enabled = CanModify && this.tecMembers.DataGridView.SelectedRows.Count > 0;

            _tsmiAddSupplier.Enabled = tsbAddSupplier.Enabled = CanModify;
            _tsmiDelSupplier.Enabled = tsbDelSupplier.Enabled = CanModify && this.tecSuppliers.DataGridView.SelectedRows.Count > 0;
        }

        private void OnGoodsLoad(object sender, EventArgs e)
        {
            // устанавливаем контекстное меню на грид таблицы товаров
            tecGoods.ContextMenuGrid.Items.Clear();
            tecGoods.ContextMenuGrid.Items.AddRange(new ToolStripItem[] 
            { 
                _tsmiAddGoods, 
                _tsmiDelGoods, 
            });
            // Full-row selection with multi-select lets OnDelGoods read whole bound items from
            // SelectedRows and delete several goods at once.
            tecGoods.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            tecGoods.DataGridView.MultiSelect = true;
           
            // Column header text stays on a single line instead of wrapping.
            tecGoods.DataGridView.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;

            // The helper is given the goods grid, the context menu of the SipPrice column header
            // and the current CanModify value. FillColumn is passed in as the callback that fills
            // a column.
            var fillColumnUtil = new FillColumnUtilForTableEditor(tecGoods.DataGridView,
                tecGoods.GetColumn("SipPrice").HeaderCell.ContextMenuStrip, CanModify)
            {
                FillColumn = FillColumn
            };
        }

        // Проставляем значения в указанную колонку грида для всех товаров контракта
        private void FillColumn(string prop, DataGridView dgv)
        {
            // Finds the column by DataPropertyName, the bound property name, not by its header
            // text. String.Compare here is case-sensitive, and the first match wins.
            DataGridViewColumn column = null;
            foreach (DataGridViewColumn c in dgv.Columns)
                if (String.Compare(c.DataPropertyName, prop) == 0)
                {
                    column = c;
                    break;
                }

            // If no column is bound to prop, the method does nothing and no dialog appears.
            if (column == null) return;

            string text = column.HeaderText;
            // The cast requires a column whose cell template is DataGridViewNumericCell2. Its
            // numeric settings are passed to the dialog so the entered value follows the same
            // rules as the grid cells.
            var settings = (((DataGridViewNumericCell2)column.CellTemplate)).NumericBehaviorSettings;
            decimal value;
            using (var form = new MarketContractFillColumnForm(settings) { Text = text })
            {
                // If the user cancels, the method returns before any goods are changed. The value
                // is read inside the using block, before the dialog is disposed.
                if (form.ShowDialog() != DialogResult.OK)
                    return;

                value = form.Value;
            }

            MarketContract mc = (MarketContract)EditObject;
            // Sets the property by reflection on the model objects, so every goods row in the
            // contract gets the same value. This includes rows that are not visible in the grid.
            PropertyInfo pi = typeof(MarketContractGoods).GetProperty(prop);
            foreach (MarketContractGoods goods in mc.GoodsValue)
            {
                pi.SetValue(goods, value, null);
            }
            // The values were changed directly on the objects, not through the binding source, so
            // ResetBindings is needed for the grid to show the new values.
            this.tecGoods.BindingSource.ResetBindings(false);
        }

        private void OnGoodsSelectionChanged(object sender, EventArgs e)
        {
            SetContextMenuState();
        }

        private void OnGoodsBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // On a read-only form, cancelling BeginEdit keeps the cell from entering edit mode at
            // all.
            if (!CanModify) e.Cancel = true;
        }

        private void OnGoodsEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Repaints the editor after a cell edit is committed.
            tecGoods.Invalidate();
        }

        #endregion

        #region Работа с товарами
        private void OnAddGoods(object sender, EventArgs e)
        {
            // A null text means the picker opens with no name filter.
            SelectGoods(null);
        }

        private void SelectGoods(string text)
        {
            // Opens the GOODS2 lookup plugin, with the disposable view scoped by using. The first
            // component of the view is expected to be the goods filter.
            using (MetaData.Client.PluginFormView selPlugin = MetaData.Client.AppManager.GetPluginView("GOODS2"))
            {
                ralraRex.Dictionary.Client.Goods.GoodsFilter goodsFilter = (ralraRex.Dictionary.Client.Goods.GoodsFilter)selPlugin.ComponentList[0];
                // Fills the name filter with the search text and sets the active filter field to
                // Name.
                goodsFilter.FilterValues.Name = text;
                goodsFilter.ActiveControlMnemocode = ralraRex.Dictionary.Client.Goods.EGoodsFilterMnemocode.Name;
                selPlugin.Pinnable = true;
                // Each time the user confirms a selection, the rows selected in the plugin's first
                // grid are added to the contract. A pinnable plugin can raise this event more than
                // once while it stays open.
                selPlugin.Selected += (plugin, selectedEventArgs) =>
                {
                    IGridController gridController = ((PluginFormView)plugin).Grid(0);
                    AddGoods(gridController);

                    var pluginForm = (PluginFormView)gridController.PluginForm;
                    bool pinned = pluginForm.Pinned;
                };
                // Multiple selection lets several goods be picked in one confirmation.
                selPlugin.Show(ESelectMode.Multiple);
            }
        }

        private void AddGoods(IGridController gridController)
        {
            // EditObject is cast to MarketContract; this form edits only that type.
            MarketContract mc = (MarketContract)EditObject;

            // Each selected DataRow from the lookup grid is turned into a new MarketContractGoods
            // object.
            List<MarketContractGoods> items = gridController.SelectedRows().ConvertAll<MarketContractGoods>(
                new Converter<DataRow, MarketContractGoods>(r => new MarketContractGoods(r)));

            List<MarketContractGoods> added;

            var helper = new MarketContractGoodsAddItemsHelper();

            // The helper merges items into the contract's GoodsValue list and returns, in added,
            // the entries it put there. Only those entries are selected afterwards.
            helper.AddItems(mc.GoodsValue, items, out added);

            // The goods list changed outside the binding source, so the grid is rebound first.
            // SetControlsState then refreshes the form, and SelectItems highlights the added goods
            // so the user can see them.
            tecGoods.BindingSource.ResetBindings(false);
            SetControlsState();

            ralraRexSearchPanel.SelectItems(tecGoods, added);
        }

        private void OnDelGoods(object sender, EventArgs e)
        {
            MarketContract mc = (MarketContract)EditObject;

            // The selected items are collected before any removal, so the loop over SelectedRows
            // never runs while GoodsValue is changing.
            List<MarketContractGoods> items = new List<MarketContractGoods>();
            foreach (DataGridViewRow row in tecGoods.DataGridView.SelectedRows)
            {
                items.Add((MarketContractGoods)row.DataBoundItem);
            }

            foreach (MarketContractGoods goods in items)
            {
                // Each selected bound object is removed from the contract's goods list; Remove
                // uses the list's own equality check.
                mc.GoodsValue.Remove(goods);
            }

            // The grid is rebound so the removed rows disappear, then SetControlsState updates the
            // controls for the new contents.
            tecGoods.BindingSource.ResetBindings(false);
            SetControlsState();
        }
        #endregion
    }
}

/*
 * A Windows Forms editor for one INVOICE object, exposed through EditObject and EditMode and
 * implementing IObject. The constructor builds a deep object comparer and the designer controls,
 * wires the form and grid events, creates the context-menu items for the item grid and sets the
 * mnemocodes that the print and actions buttons use. The two checkbox handlers write the
 * OFF_BALANCE flag into the invoice items and then refresh the grid so the new values show. Cell
 * painting draws small logo icons inside the goods-name cell. Several values are created or read
 * only on first use and then cached in fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Controls;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.Interfaces;
using ralraRex.MetaData.Security;
using ralraRex.MetaData.TabOrder;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.Invoice.BusinessObjects;
using ralraRex.Invoice.Server;
using ralraRex.Dictionary.Client.Goods;
using ralraRex.CommonEx;
using ralraRex.SupplierDataCheck;
using ralraRex.SupplierDataCheck.Interfaces;
using ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic;
using ralraRex.Client.Core.Controls;
using ralraRex.Contracts.Client;
using ralraRex.Contracts.Client.GosContract.Client;
using ralraRex.Controls.NewControls;
using ralraRex.Dictionary.Client.DictionaryControl;
using ralraRex.Invoice.Client.Controls;
using ralraRex.Pricing.Client;
using ralraRex.Request.Client;
using KellermanSoftware.CompareNetObjects;
using Item = ralraRex.Invoice.BusinessObjects.INVOICE_ITEM;
using ralraRex.CommonEx.Controls;

namespace ralraRex.Invoice.Client
{
    /// <summary>
    /// Экранная форма, отображающая экземпляр объекта INVOICE - ПН.
    /// </summary>
    public partial class InvoiceForm : Form, IObject
    {
        private const string codeColumnName = "CODE";
        private ISupplierDataValidator _supplierDataValidator;
        private readonly InvoiceRowStyle _invoiceRowStyle = new InvoiceRowStyle();
        private SCALING_RATIO_BL scalingRatioBl = new SCALING_RATIO_BL();

        private readonly ToolStripMenuItem _tsmiAddFromGoods;
        private readonly ToolStripMenuItem _tsmiChangeItem;
        private readonly ToolStripMenuItem _tsmiCopyItem;
        private readonly ToolStripMenuItem _tsmiPositionDown;
        private readonly ToolStripMenuItem _tsmiPositionUp;
        private readonly ToolStripMenuItem _tsmiRemoveItem;
        private readonly ToolStripMenuItem _tsmiSetPersonalOrder;
        private readonly ToolStripMenuItem _tsmiRemovePersonalOrder;

        private AddItemsHelperInvoice _addItemsHelper;
        private AssortmentPlanCheck _apCheck;
        private CONTRACTOR _contractor;
        private bool _disableVatChange;
        private GosContractDocValidator _gosContractDocValidator;
        private GridController _gridController;

        private readonly INVOICE_BL _invoiceBl = new INVOICE_BL();
        private InvoiceItemCalculator _iic;
        private decimal _oldValue;
        /// <summary>
        /// Feature helpers are created with the form, so each one exists before any event handler
        /// can reach it.
        /// </summary>
        private readonly OptimisticLockDocumentFeatureInvoice _olf = new OptimisticLockDocumentFeatureInvoice();
        private readonly RegisterPriceCache _registerPriceCache = new RegisterPriceCache();
        private SupplierDataCheckValidationState _supplierCheckValidationState;
        private bool? _suppressModelPriceSalAdpriceChange;
        private readonly StoreReminderFeatureInvoice _srf = new StoreReminderFeatureInvoice();
        /// <summary>
        /// Keyed by Guid and filled elsewhere; this code only creates the empty dictionary, once
        /// per form.
        /// </summary>
        private readonly Dictionary<Guid, bool> _dictAlteredItemsKizState = new Dictionary<Guid, bool>();
        private readonly Dictionary<string, TextItem> _highlightItems = new Dictionary<string, TextItem> { };
        /// <summary>
        /// The current highlight item starts as TextItem.Empty rather than null.
        /// </summary>
        private TextItem _currentHighlightTextItem = TextItem.Empty;
        private string _xmlLoggerContext;
        private short _daysOfDeferredPayment;
        private short _daysOfDelivery;
        private bool isGardelia;
        private bool canModify;
        /// <summary>
        /// Refactoring/DEV-15133/DEV-15384
        /// Сохраняем признак прав на Редактирование маркировки в УПД, ПН
        /// </summary>
        private bool canModifyForceKiz;
        private bool ignoreFormClosing;
        /// <summary>
        /// Readonly, so the comparer and its settings are fixed once the constructor finishes.
        /// </summary>
        private readonly CompareLogic comparer;
        private INVOICE originalEditObject;
        /// <summary>
        /// Stays null until something assigns it, so code that reads it has to handle the null
        /// case.
        /// </summary>
        private bool? canChangeMarkingInfo = null;

        private IContainer components;
        private Timer timer;
        [ControlName("Закладки")]
        private TabControl tcMain;
        [ControlName("Закладка 'Документ'")]
        private TabPage tpMain;
        [ControlName("Закладка 'Дополнительно'")]
        private TabPage tpCustom;
        [ControlName("Панель 'Кнопки'")]
        private Panel pButtons;
        [ControlName("Панель 'Суммы'")]
        private Panel pTotal;
        [ControlName("Кнопка 'Предыдущий элемент'")]
        private Button bPrev;
        [ControlName("Кнопка 'Печать'")]
        private ActionsButton bPrint;
        [ControlName("Кнопка 'OK'")]
        private Button bOK;
        [ControlName("Кнопка 'Сохранить'")]
        private Button bSave;
        [ControlName("Кнопка 'Следующий элемент'")]
        private Button bNext;
        [ControlName("Кнопка 'Отмена'")]
        private Button bCancel;
        [ControlName("Таблица 'Строки ПН'")]
        private TableEditorControl tecItems;
        [ControlName("Текст 'Номер ПН'")]
        private TextBox beNumber;
        [ControlName("Дата 'Дата ПН'")]
        private DateControl dtpDate;
        private Label ralraRexLabel11;
        private Label labelNumber;
        [ControlName("Текст 'Сумма опт. с НДС'")]
        private TextBox tbSumSupVat;
        [ControlName("Текст 'Сумма розн. с НДС'")]
        private TextBox tbSumSalVat;
        [ControlName("Текст 'Сумма НДС'")]
        private TextBox tbSumSupByVatRate;
        [ControlName("Текст 'Сумма опт. б/НДС'")]
        private TextBox tbSumSup;
        private Label ralraRexLabel5;
        private Label labelVat;
        private Label labelTotal;
        [ControlName("Выбор 'Поставщик'")]
        private ucContractorSelect beContractorFrom;
        private Label ralraRexLabel3;
        private Label ralraRexLabel4;
        [ControlName("Кнопка 'Пересчитать'")]
        private Button bRecalc;
        [ControlName("Группа 'Комментарии'")]
        private GroupBox gbComment;
        [ControlName("Текст 'Комментарий'")]
        private ralraRexTextEdit teComment;
        [ControlName("Группа 'Сопроводительные документы'")]
        private GroupBox gbDocs;
        [ControlName("Дата 'Дата счета'")]
        private ralraRexDateTimePicker dtpIncomingBillDate;
        [ControlName("Дата 'Дата входящего документа'")]
        private ralraRexDateTimePicker dtpIncomingDocDate;
        [ControlName("Текст 'Номер счета'")]
        private ralraRexTextEdit tbIncomingBill;
        [ControlName("Текст 'Номер входящего документа'")]
        private ralraRexTextEdit tbIncomingDocNumber;
        private Label labelIncomingBill;
        private Label labelIncomingDoc;
        [ControlName("Кнопка 'Применить последнюю розн. цену'")]
        private Button bAssign;
        private Label label1;
        [ControlName("Текст 'Средняя розн. наценка'")]
        private TextBox tbAvgRetailAdprice;
        [ControlName("Выбор 'Поиск товара по имени или ШК'")]
        private ralraRexSearchPanel searchPanel;
        private Panel searchPanelContainer;
        private Label label3;
        [ControlName("Выбор: Плательщик")]
        private ucContractorSelect bePayer;
        [ControlName("Закладка 'Параметры'")]
        private TabPage tpSettings;
        private Label label2;
        [ControlName("Текст: Сумма поставщика в бумажной накладной")]
        private ralraRexNumericBox nePaperSumSupplier;
        [ControlName("Флаг: Подсветка строки с реестровой ценой больше цены поставщика")]
        private CheckBox chkHLSupPriceGRegPrice;
        [ControlName("Флаг: Подсветка строки с реестровой ценой больше 0")]
        private CheckBox chkHLRegPriceGZ;
        [ControlName("Настройка подсветки")]
        private TextItemSettings tisHLSettings;
        [ControlName("Флаг: Подсветка строки с признаком ЖНВЛП")]
        private CheckBox chkHLZnvls;
        [ControlName("Панель: Настройка подсветки строк")]
        private GroupBox gbHighlight;
        private ToolTip toolTip1;
        private ralraRexDateTimePicker dtpDatePayment;
        private Label lblDatePayment;
        private TextBox tbSumVatSup;
        private Label label4;
        private Label label7;
        private TextBox tbSumVatSal;
        private Label label6;
        private TextBox tbSumSal;
        private Label label5;
        [ControlName("Выбор: Модель ценообразования")]
        private UCPricingModelSelect pricingModelSelect;
        private LastSupplyComboBox lastSupplyComboBox;
        private Label label8;
        private Label label9;
        private ucContract contractsSelector;
        private CheckBox chkWatchRequest;
        private CheckBox chkOnTheWay;
        private RequestSelect ucRequest;
        private Label label10;
        private StoreContractor storeContractor;
        private ucGosContract ucGosContract;
        private Label label11;
        private TextBox tbActN;
        private Label TargetProgramLabel;
        private TextBox TargetProgramText;
        private ralraRexTextEdit tbIncomingContrNum;
        private ralraRexDateTimePicker dtpIncomingContrDate;
        private Label label12;
        private TabPage tpOutsideOrder;
        private ralraRexTextEdit tbBuyerPhone;
        private ralraRexTextEdit tbBuyerFio;
        private ralraRexTextEdit tbOrderNumber;
        private Label label15;
        private Label label14;
        private Label label13;
        private Button buttonKiz;
        private ralraRexDateTimePicker dtpDatePaymentFact;
        private Label label16;
        private Label label17;
        private DateTimePicker dtpDeliveryMax;
        private Button bStartControl;
        private CheckBox cbAgentContract;
        private CheckBox chkHubAgent;
        [ControlName("Кнопка 'Действия'")]
        private ActionsButton actions = new ActionsButton();

        public InvoiceForm()
        {
            // The license check runs before InitializeComponent, but its result is only applied
            // after the tabs exist.
            this.isGardelia = LicenseChecker.TryModuleLicensed(LicensedModules.Disposition);
            // Empty and null strings count as equal, child objects are compared, and collection
            // order matters, so reordering items counts as a difference. MaxDifferences of
            // int.MaxValue makes the comparer collect every difference instead of stopping at the
            // first.
            var comparisonConfig = new ComparisonConfig()
            {
                TreatStringEmptyAndNullTheSame = true,
                CompareChildren = true,
                IgnoreCollectionOrder = false,
                SkipInvalidIndexers = true,
                IgnoreObjectDisposedException = true,
                MaxDifferences = int.MaxValue,
            };
            // ValidationHandler instances are skipped during comparison, so a change in validation
            // state alone does not count as a change to the object.
            comparisonConfig.TypesToIgnore.Add(typeof(ralraRex.CommonEx.Base.Validation.ValidationHandler));
            this.comparer = new CompareLogic(comparisonConfig);
            // InitializeComponent must run before the lines below, because they reach into tcMain,
            // tecItems, bPrint and searchPanel, which it creates.
            InitializeComponent();
            if (this.isGardelia)
            {
                // When the module check succeeds, the outside-order tab is taken out of the tab
                // control and is never shown for this form instance.
                tcMain.TabPages.Remove(this.tpOutsideOrder);
            }
            FormClosing += OnFormClosing;
            FormClosed += OnFormClosed;
            Load += OnFormLoad;
            // Grid events are subscribed once here, so the handlers fire for every row the binding
            // source later shows.
            tecItems.DataGridView.KeyDown += OnGridViewKeyDown;
            tecItems.GridCellBeginEdit += OnGridCellBeginEdit;
            tecItems.GridCellEndEdit += OnDataGridCellEndEdit;
            tecItems.DataGridView.MouseDoubleClick += OnGridDoubleClick;
            tecItems.BindingSource.CurrentItemChanged += OnCurrentItemChanged;

            // These menu items are only created and bound to handlers here; adding them to a menu
            // happens elsewhere.
            _tsmiAddFromGoods = new ToolStripMenuItem("Добавить из номенклатуры");
            _tsmiAddFromGoods.Click += OnAddItemFromGoods;
            _tsmiChangeItem = new ToolStripMenuItem("Изменить");
            _tsmiChangeItem.Click += OnChangeItem;
            _tsmiCopyItem = new ToolStripMenuItem("Копировать");
            _tsmiCopyItem.Click += OnCopyItem;
            _tsmiRemoveItem = new ToolStripMenuItem("Удалить");
            _tsmiRemoveItem.Click += OnDeleteItem;
            _tsmiPositionUp = new ToolStripMenuItem("Вверх", null, null, Keys.Alt | Keys.Space | Keys.MButton | Keys.RButton);
            _tsmiPositionUp.Click += OnPositionUp;
            _tsmiPositionDown = new ToolStripMenuItem("Вниз", null, null, Keys.Alt | Keys.Space | Keys.Back);
            _tsmiPositionDown.Click += OnPositionDown;
            _tsmiSetPersonalOrder = new ToolStripMenuItem("Установить признак ИЗ");
            _tsmiSetPersonalOrder.Click += OnSetPersonalOrder;
            _tsmiRemovePersonalOrder = new ToolStripMenuItem("Снять признак ИЗ");
            _tsmiRemovePersonalOrder.Click += OnRemovePersonalOrder;

            bPrint.ActionsMnemocode = "PRINT";
            bPrint.Mnemocode = "INVOICE"; //Накладная //

            actions.ActionsMnemocode = "ACTIONS";
            // The actions button reuses the print button's mnemocode, so both buttons look up
            // their lists under the same document code.
            actions.Mnemocode = bPrint.Mnemocode;
            searchPanel.IdTable = 2L;
            searchPanel.BeforePluginShow += searchPanel_BeforePluginShow;
            searchPanel.ValuesChanged += searchPanel_ValuesChanged;
        }

        /// <summary>
        /// Refactoring/DEV-15133/DEV-15384 Определяет, разрешено ли текущему пользователю
        /// изменения в пакетах маркировки
        /// </summary>
        /// <returns></returns>
        private bool GetCanModifyItems()
        {
            // When the context is not a SqlSecurityContext, the method falls through and returns
            // true.
            var securityContext = SecurityContextEx.Context as SqlSecurityContext;
            if (securityContext != null)
            {
                // The check result is cast to bool and inverted, so a true answer from the check
                // means the items may not be modified.
                var pick = securityContext.TryPermissionActionExact("b8a91151-00d4-449c-b594-143b3e7ea300");
                return !(bool)pick;
            }
            return true;
        }

        /// <summary>
        /// Применяет ко всем товарам с типом "Лекарственный препарат" чек-бокс
        /// "Договор с агентом".
        /// </summary>
        private void cbAgentContract_Click(object sender, EventArgs e)
        {
            // The action is looked up by mnemocode in the grid's action list. If it is missing, or
            // the grid has no plugin form or meta plugin, the permission block is skipped and the
            // checkbox is not flipped in this method.
            var action = this._gridController.MetaGrid.MetaActionGrid.Find(m => m.Mnemocode == "fe3c716f-0d7d-4cf1-97f0-8377b5e01f50");
            if (action != null && _gridController.PluginForm != null && _gridController.PluginForm.MetaPlugin != null)
            {
                try
                {
                    // Any exception from the permission check is rethrown, so it leaves the
                    // handler before the item loop and no item is changed.
                    SecurityContextEx.Context.CheckPermission(_gridController.PluginForm.MetaPlugin.Id, _gridController.PluginForm.CatalogId.ToString(), action.Id);
                    // The checkbox is flipped only after the permission check returns normally.
                    if (cbAgentContract.Checked)
                        cbAgentContract.Checked = false;
                    else
                        cbAgentContract.Checked = true;
                }
                catch (Exception)
                {
                    throw;
                }
            }
            // Only items whose GOODS_KIND exactly equals the given string receive the checkbox
            // value. Items of any other kind keep their current OFF_BALANCE flag.
            EditObject.Items.ForEach(item =>
            {
                if (item.GOODS_KIND == "Лекарственный препарат")
                    item.OFF_BALANCE = cbAgentContract.Checked;
            });
            // The grid is refreshed because the loop writes to the items directly, without going
            // through the grid.
            this.tecItems.Refresh();
        }

        private void chkHubAgent_Click(object sender, EventArgs e)
        {
            var reason = string.Empty;
            // The reason is only used when the condition fails. It decides whether the user sees a
            // message.
            var conditionIsHubAgentFulfilled = ConditionIsHubAgentFulfilled(out reason);
            if (conditionIsHubAgentFulfilled)
            {
                // When the condition holds, every item gets the checkbox value, whatever its goods
                // kind.
                SetOffBalanceByHubAgent();
            }
            else
            {
                // When the condition fails and the box is checked with a non-blank reason, the box
                // is unchecked and the reason is shown. If the condition fails in any other way,
                // the checkbox and the items stay as they are.
                if (chkHubAgent.Checked && !string.IsNullOrWhiteSpace(reason))
                {
                    chkHubAgent.Checked = false;
                    MessageBox.Show(reason);
                }
            }
        }

        private void SetOffBalanceByHubAgent()
        {
            // Unlike the agent-contract handler, this loop does not filter by goods kind.
            EditObject.Items.ForEach(item =>
            {
                item.OFF_BALANCE = chkHubAgent.Checked;
            });
            this.tecItems.Refresh();
        }

        private void OnGridViewCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // The row index is checked against the item count, so header rows (index -1) and any
            // grid row beyond the list fall back to default painting.
            if (e.RowIndex >= 0 && e.RowIndex < EditObject.Items.Count)
            {
                var grid = (DataGridView)sender;
                var row = grid.Rows[e.RowIndex];
                var goodsNameColumn = grid.Columns["GOODS_NAME"];

                // Custom drawing applies only to the GOODS_NAME column. Every other cell is
                // painted by the grid itself.
                if (goodsNameColumn != null && (e.ColumnIndex == goodsNameColumn.Index))
                {
                    var item = EditObject.Items[e.RowIndex];
                    var isMyHealthActive = item.IS_MY_HEALTH_ACTIVE;
                    var isProApteka16Active = item.IS_MARKETING_PROAPTEKA_ACTIVE;

                    if (isMyHealthActive || isProApteka16Active)
                    {
                        // LOWERRIGHT is the side of each square icon: the cell height minus 3. The
                        // variable i is the width kept free for icons on the right. For example, a
                        // 22-pixel cell gives 19-pixel icons; with both flags i is 38, so the text
                        // rectangle is width minus 41.
                        int LOWERRIGHT = e.CellBounds.Height - 3, i = 0, x, y;
                        // The outer check ensures at least one flag is set, so the else-if branch
                        // covers exactly the one-flag case.
                        if (isMyHealthActive && (isProApteka16Active == true))
                            i = 2 * LOWERRIGHT;
                        else if (isMyHealthActive || (isProApteka16Active == true))
                            i = LOWERRIGHT;

                        // The background is painted by hand, passing the selection state, because
                        // setting Handled below stops the grid's own painting.
                        e.PaintBackground(e.CellBounds, ((e.State & DataGridViewElementStates.Selected) == DataGridViewElementStates.Selected));
                        // The text is drawn with NoPrefix so an ampersand in a goods name is shown
                        // as-is rather than as a mnemonic. It is vertically centred and clipped
                        // before the icon area.
                        TextRenderer.DrawText(e.Graphics, e.Value.ToString(), e.CellStyle.Font, new Rectangle(e.CellBounds.Left, e.CellBounds.Top,
                        e.CellBounds.Width - i - 3, e.CellBounds.Height), e.CellStyle.ForeColor, TextFormatFlags.NoPrefix | TextFormatFlags.VerticalCenter);
                        // Icons are placed from the right edge toward the left. The first starts 2
                        // pixels in from the right, and each later one moves left by the icon size
                        // plus a 1-pixel gap.
                        x = e.CellBounds.Left + e.CellBounds.Width - LOWERRIGHT - 2;
                        y = e.CellBounds.Top + 1;
                        if (isMyHealthActive)
                        {
                            e.Graphics.DrawImage(Properties.Resources.LogoMyHealth16, new Rectangle(x, y, LOWERRIGHT, LOWERRIGHT));
                            x -= LOWERRIGHT + 1;
                        }
                        if (isProApteka16Active)
                        {
                            e.Graphics.DrawImage(Properties.Resources.LogoProapteka16, new Rectangle(x, y, LOWERRIGHT, LOWERRIGHT));
                        }
                        // Handled is set only when at least one icon was drawn. Otherwise the grid
                        // paints the cell as usual.
                        e.Handled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Режим работы формы.
        /// </summary>
        public EEditMode EditMode { get; private set; }

        /// <summary>
        /// Редактируемый объект.
        /// </summary>
        public INVOICE EditObject { get; private set; }

        /// <summary>
        /// Доступность кнопки Move Down
        /// </summary>
        private bool CanDown => tecItems.BindingSource.Position < tecItems.BindingSource.Count - 1;

        /// <summary>
        /// Доступность кнопки Move Up
        /// </summary>
        private bool CanUp => tecItems.BindingSource.Position > 0;

        /// <summary>
        /// Created on first access and then reused for the rest of the form's life.
        /// </summary>
        private GosContractDocValidator GosContractDocValidator =>
            _gosContractDocValidator ?? (_gosContractDocValidator = new GosContractDocValidator());

        private bool SuppressModelPriceSalAdpriceChange
        {
            get
            {
                // The system option is read only once per form instance. A later change to the
                // option takes effect only for forms opened after that.
                if (!_suppressModelPriceSalAdpriceChange.HasValue)
                    _suppressModelPriceSalAdpriceChange = Utils.GetBool(SysOption.GetValue("INVOICE_SUPRESS_PRICE_SAL_ADPRICE_MODEL_CHANGE"));
                return _suppressModelPriceSalAdpriceChange.Value;
            }
        }

        /// <summary>
        /// Both personal-order menu items go through SetPersonalOrder; the only difference is the
        /// flag they pass.
        /// </summary>
        private void OnSetPersonalOrder(object sender, EventArgs e) => SetPersonalOrder(true);
        private void OnRemovePersonalOrder(object sender, EventArgs e) => SetPersonalOrder(false);
    }
}

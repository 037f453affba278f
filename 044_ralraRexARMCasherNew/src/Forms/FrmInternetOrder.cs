/*
 * Shows one internet order for viewing or editing and turns user and scanner input into lot
 * selections. Bind fills the header labels, the comment box and the item grid, and installs a
 * save-time validation callback on the order. ShowDialog(bool) then sets the read-only flag that
 * OnLoad reads to enable controls and subscribe to serial-port data. Apart from that callback and
 * an item's QUANTITY, the form does not change the order: it raises request events (create item
 * from a stock detail, delete item, save, save and close, print, comment changed, order changed)
 * for a subscriber to carry out. Bind must run before ShowDialog, because ShowDialog blocks and
 * OnLoad reads the bound rows.
 */
using ralraRex.InternetOrder.BusinessObjects;
using System;
using System.Windows.Forms;
using ralraRex.ARMCasherNew.Controls;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasher.BusinessLogic;
using System.Collections.Generic;
using System.Linq;
using ralraRex.ARMUtils;
using ralraRex.MetaData.SerialPortStuff;
using ralraRex.Common.EnumConverters;
using ralraRex.CommonEx.DocumentReserve;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Presentations.BasePresentations;
using ralraRex.RecipeAPI.Common.Enums;
using ralraRex.RecipeAPI.Server.Enums;
using ralraRex.SyvoVex.Interfaces.Enums;
using ralraRex.ARMCasherNew.View;
using ralraRex.MetaData.Extensions.UI;
using ARMBusinessLogic = ralraRex.ARMBusinessLogic;
using ralraRex.ARMCasherNew.Presenter;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.InternetOrder.BusinessLogic;
using ralraRex.InternetOrder.Client.Validation;

namespace ralraRex.ARMCasherNew.Forms
{
    /// <summary>Форма окна просмотра интернет-заказа
    /// </summary>
    public partial class FrmInternetOrder : BaseFocusedForm
    {
        #region Properties

        /// <summary>
        /// Режим окна "только просмотр"
        /// </summary>
        public InternetOrderValidateOption ValidateOption { get; set; }

        /// <summary>
        /// Позиция с которой работаем
        /// </summary>
        private INTERNET_ORDER_ITEM CurrentInternetOrderItem
        {
            get
            {
                // Returns the bound item of the first selected row. It returns null when nothing
                // is selected, when the row's object is not an INTERNET_ORDER_ITEM, or when
                // reading the grid throws, so callers only need a null check.
                try
                {
                    var internetOrderItems = this.gridItems.DataGridView.SelectedRows;

                    if (internetOrderItems == null)
                    {
                        return null;
                    }

                    return internetOrderItems.Count > 0 ? internetOrderItems[0].DataBoundItem as INTERNET_ORDER_ITEM : null;
                }
                catch
                {
                    return null;
                }
            }
        }

        #endregion

        #region Fields

        /// <summary>
        /// Created in Bind for the order's global id; ValidateItem depends on it, so validation
        /// before Bind would fail on a null manager.
        /// </summary>
        private InternetOrderValidateManager mInternetOrderValidateManager;
        /// <summary>
        /// Starts true so the form opens read-only unless ShowDialog(false) is used; OnLoad, the
        /// key handlers and the grid handlers all read it.
        /// </summary>
        private bool _isReadOnly = true;

        #endregion

        #region Constructors
      
        /// <summary>Конструктор формы
        /// </summary>
        public FrmInternetOrder()
        {
            InitializeComponent();
            // The comment is never typed into directly; it changes only through the editor opened
            // by the box's button.
            this.tbComment.ReadOnly = true;

            // These entries only display hints. The keys are actually handled in ProcessCmdKey,
            // which also handles F2, F5, Enter and Alt+F3 without hints here.
            this.stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem("Ctrl + F9", "Сохранить и провести"));
            this.stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.None, Keys.F9, "Сохранить"));
            this.stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.None, Keys.Escape, "Закрыть"));
            this.stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(Keys.None, Keys.F8, "Удалить позицию"));

            // Wires the lot and comment box buttons, double-click on a row, and row changes, which
            // update whether the lot box is enabled.
            tbComment.ButtonClick += Comment_ButtonClick;
            tbSelectLot.ButtonClick += SelectLot_ButtonClick;
            gridItems.DataGridView.CellDoubleClick += DataGridView_CellDoubleClick;
            gridItems.BindingSource.CurrentChanged += DataGridView_BindingSource_CurrentChanged;

            // Both fields come from the base form; here the lot box is assigned as the search
            // control and the grid as the focused control.
            _searchControl = tbSelectLot;
            _focusedControl = gridItems;
        }

        /// <summary>
        /// Обработчик события изменения текущей строки
        /// </summary>
        private void DataGridView_BindingSource_CurrentChanged(object sender, System.EventArgs e)
        {
            // Called on every change of the binding source's current row, so the lot box state
            // follows the row the cashier is on.
            SetControlsState(CurrentInternetOrderItem);
        }

        /// <summary>
        /// Установка состояния контролов окна в зависимости от текущей позиции
        /// </summary>
        private void SetControlsState(INTERNET_ORDER_ITEM item)
        {
            // No row means no change, so the lot box keeps whatever state it had.
            if (item == null)
            {
                return;
            }

            // A row that already has an income source blocks lot picking, even in editable mode.
            // For example, moving from such a row to one with an empty INCOME_SOURCE enables the
            // box again only when the form is editable.
            if (item != null && (!string.IsNullOrWhiteSpace(item.INCOME_SOURCE)))
            {
                this.tbSelectLot.Enabled = false;
                return;
            }

            // In read-only mode the box is left as OnLoad set it (disabled).
            if (!_isReadOnly)
            {
                this.tbSelectLot.Enabled = true;
            }
        }

        private void FrmInternetOrder_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Pairs with the subscription in OnLoad so scanned data stops reaching this form after
            // it closes; it runs in both modes.
            SerialPortManager.Instance.DataReceived -= SerialPortListenerOnDataReceived;
        }

        #endregion

        #region Public methods

        /// <summary>Показывает форму в модальном режиме
        /// </summary>
        public DialogResult ShowDialog(bool isReadOnly)
        {
            // The flag must be set before base.ShowDialog, because OnLoad runs inside that call
            // and reads it to choose the mode.
            _isReadOnly = isReadOnly;
            return base.ShowDialog();
        }

        /// <summary>Привязывает данные объекта к форме
        /// </summary>
        public void Bind(INTERNET_ORDER internetOrder)
        {
            this.lbDocNumber.Text = internetOrder.NUMBER_DOC;
            // Formats as day, month and four-digit year separated by dots, matching the sample
            // text in the toolbar label.
            this.lbDate.Text = internetOrder.DATE_CREATE.ToString("dd.MM.yyyy");
            this.lbCustomerName.Text = internetOrder.CUSTOMER_NAME;
            this.lbCustomerPhone.Text = internetOrder.CUSTOMER_PHONE;
            this.lbCustomerEMail.Text = internetOrder.CUSTOMER_EMAIL;
            tbComment.Text = internetOrder.COMMENTS;

            // Binding the order's item collection means the grid shows, and refreshes from, the
            // same objects the form and its subscribers edit.
            this.gridItems.DataSource = internetOrder.Items;
            
            mInternetOrderValidateManager = new InternetOrderValidateManager(internetOrder.ID_INTERNET_ORDER_GLOBAL);
            // Assigned with =, so it replaces any callback set earlier on this order. From now on
            // the order calls back into this form while validating items.
            internetOrder.ValidateItem = ValidateItem;
        }

        public void ValidateItem(object sender, ValidationArgs e)
        {
            // Both casts throw if the order passes anything other than an order and its item; the
            // callback assumes it is used only as installed by Bind.
            var order = (INTERNET_ORDER)sender;
            var item = (INTERNET_ORDER_ITEM)e.Item;

            switch (e.Level)
            {
                // Only the save level adds errors: a KIZ check error for the item and the result
                // of the order validate manager. Other levels add nothing here.
                case ValidationLevel.Save:
                    e.AddError(new InvalidInternetOrderItemKizValidationError(order, item));
                    e.AddError(mInternetOrderValidateManager.Validate(order, item));
                    break;
            }
        }
        /// <summary> Обновляет представление
        /// </summary>
        public void RefreshView()
        {
            this.gridItems.RefreshData();
        }

        public void ShowError(Exception exception, string caption = null)
        {
            // A null or empty caption falls back to the default title for errors; ShowMessage
            // below does the same with its own title.
            MessageBox.Show(exception.Message, string.IsNullOrEmpty(caption) ? "Ошибка" : caption,
                MessageBoxButtons.OK,
                MessageBoxIcon.Hand);
        }

        public void ShowMessage(string message, string caption = null)
        {
            MessageBox.Show(message, string.IsNullOrEmpty(caption) ? "Сообщение" : caption,
                MessageBoxButtons.OK,
                MessageBoxIcon.Information);
        }

        #endregion

        #region Events

        public event EventHandler SaveAndCloseRequest;
        private void OnSaveAndCloseRequest()
        {
            // Each On* raiser checks for subscribers first, so with no subscriber the request
            // simply does nothing.
            if (SaveAndCloseRequest != null)
            {
                this.SaveAndCloseRequest(this, System.EventArgs.Empty);
            }
        }

        public event EventHandler SaveRequest;
        private void OnSaveRequest()
        {
            if (this.SaveRequest != null)
            {
                this.SaveRequest(this, System.EventArgs.Empty);
            }
        }

        public event EventHandler PrintInternetOrderRequest;
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Masks off the modifier bits, so with Ctrl+F9 pressed, code is F9 while keyData still
            // carries Control.
            var code = keyData & Keys.KeyCode;

            // Ctrl alone plus F9 saves and closes; any other Ctrl key goes to the base handler.
            if (keyData.HasFlag(Keys.Control) && !keyData.HasFlag(Keys.Shift) && !keyData.HasFlag(Keys.Alt))
            {
                switch (code)
                {
                    case Keys.F9:
                        OnSaveAndCloseRequest();
                        return true;
                    default:
                        return base.ProcessCmdKey(ref msg, keyData);
                }
            }
            else if (!keyData.HasFlag(Keys.Control) && !keyData.HasFlag(Keys.Shift) && keyData.HasFlag(Keys.Alt))
            {
                // Alt alone plus F3 asks for printing; other Alt keys go to the base handler.
                switch (code)
                {
                    case Keys.F3:
                        OnPrintInternetOrder();
                        return true;
                    default:
                        return base.ProcessCmdKey(ref msg, keyData);
                }
            }

            // Compares the full keyData, so plain keys match only with no modifiers. For example,
            // Shift+F9 or Ctrl+Shift+F9 reaches default and the base handler, not OnSaveRequest.
            switch (keyData)
            {
                case Keys.Escape:
                    this.Close();
                    return true;
                case Keys.F5:
                    SetAmountForCurrentItem();
                    return true;
                // Returning true consumes Enter for every child control, including the lot box, so
                // Enter never reaches them and always goes through EnterClick.
                case Keys.Return:  // Enter
                    EnterClick();                    
                    return true;
                case Keys.F2:
                    LotEnter();
                    return true;
                case Keys.F8:
                    InternetOrderRowDeleteClick();
                    return true;
                case Keys.F9:
                    OnSaveRequest();
                    return true;
                default:
                    return base.ProcessCmdKey(ref msg, keyData);
            }
        }

        private void EnterClick()
        {
            // An empty lot box means Enter acts on the selected grid row; any text is treated as a
            // code to search for.
            if (string.IsNullOrEmpty(this.tbSelectLot.Text))
            {
                InternetOrderRowEnterClick();
            }
            else
            {
                LotEnter();
            }
        }

        private void OnPrintInternetOrder()
        {
            if (PrintInternetOrderRequest != null)
            {
                this.PrintInternetOrderRequest(this, System.EventArgs.Empty);
            }
        }

        public event EventHandler InternetOrderChanged;

        private void OnInternetOrderChanged()
        {
            if (InternetOrderChanged != null)
            {
                this.InternetOrderChanged(this, System.EventArgs.Empty);
            }
        }

        private void SetAmountForCurrentItem()
        {
            var item = CurrentInternetOrderItem;
            // Quantity can be edited only in editable mode, on a row without an income source and
            // with a lot already chosen, because the quantity dialog needs the lot id.
            if (!_isReadOnly && item != null && String.IsNullOrWhiteSpace(item.INCOME_SOURCE) && item.ID_LOT_GLOBAL != Guid.Empty)
            {
                var quantity = SetAmount(item.ID_LOT_GLOBAL, item.QUANTITY);
                // A null result means the dialog was cancelled, so the item, the change event and
                // the grid refresh are all skipped.
                if (quantity != null)
                {
                    item.QUANTITY = quantity.Value;
                    OnInternetOrderChanged();
                    gridItems.RefreshData();
                }
            }
        }

        private decimal? SetAmount(Guid idLotGlobal, decimal quantity = 1)
        {
            // With no lot id, no dialog is shown and null comes back, the same as a cancel.
            if (idLotGlobal != Guid.Empty)
            {
                var newQuantity = FrmQuantity.ShowForm(Guid.Empty, idLotGlobal,
                    quantity, isByRequest: false, isGroup: false, isInternetOrder: true);

                if (newQuantity != null)
                {
                    return newQuantity.Value;
                }
            }

            return null;
        }

        private int? SetAmount(Guid idLotGlobal, int quantity = 1)
        {
            if (idLotGlobal != Guid.Empty)
            {
                var newQuantity = FrmQuantity.ShowForm(Guid.Empty, idLotGlobal,
                    quantity, isByRequest: false, isGroup: false, isInternetOrder: true);

                if (newQuantity != null)
                {
                    // The int overload is picked when the caller passes an int quantity, as
                    // LotEnter does, and converts the dialog's result back to int.
                    return Convert.ToInt32(newQuantity.Value);
                }
            }

            return null;
        }

        /// <summary>
        /// Метод для формирования информации по конкретной строки заказа для формы подбора партии.
        /// </summary>
        /// <param name="item">Строка заказа</param>
        private static ARMBusinessLogic.RetailRecipe.RetailRecipeSelectLotInfo GetRetailRecipeSelectLotInfo(INTERNET_ORDER_ITEM item)
        {
            // Throws instead of returning null, so the parameterless overload below checks for a
            // null row before calling this.
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            var recipeSource = item.RECIPE_SOURCE;
            var recipeType = item.RECIPE_TYPE;

            // Without both a recipe source and a recipe type the line has no recipe, and null
            // means the lot search is not limited by one.
            if (string.IsNullOrEmpty(recipeSource) || string.IsNullOrEmpty(recipeType))
            {
                return null;
            }

            ERecipeSource parsedRecipeSource;
            // Parsing ignores case; any source text that does not parse falls back to Local.
            if (!Enum.TryParse(recipeSource, true, out parsedRecipeSource))
            {
                parsedRecipeSource = ERecipeSource.Local;
            }

            // The stored recipe type is turned into RetailRecipeType through its database value.
            // Electronic maps to an electronic lot recipe type, and every other value maps to
            // paper.
            var retailRecipeType = (RetailRecipeType)EnumDescription.GetEnumFromDbStoreValue<int>(typeof(RetailRecipeType), recipeType);

            var lotRecipeType = retailRecipeType == RetailRecipeType.Electronic ? ERecipeType.Electronic : ERecipeType.Paper;

            return new ARMBusinessLogic.RetailRecipe.RetailRecipeSelectLotInfo(parsedRecipeSource, lotRecipeType);
        }

        /// <summary>
        /// Метод для автоматического формирования информации по текущей строки заказа для формы подбора партии.
        /// Если таковая отсутствует, то возвращается пустое значение.
        /// </summary>
        /// <returns>Информация для подбора партии</returns>
        private ARMBusinessLogic.RetailRecipe.RetailRecipeSelectLotInfo GetRetailRecipeSelectLotInfo()
        {
            INTERNET_ORDER_ITEM currentItem = CurrentInternetOrderItem;
            if (currentItem == null)
            {
                return null;
            }

            return GetRetailRecipeSelectLotInfo(currentItem);
        }

        private void LotEnter()
        {
            string strCode = tbSelectLot.Text;
            // The box is cleared first, so every exit below, including early returns, leaves it
            // empty for the next scan or entry.
            tbSelectLot.Text = string.Empty;

            var requeredQuantity = 1;

            var strType = StringTypeDetector.GetStringType(strCode);
            if (strType == StringType.WareShortCode)
            {
                // For short codes, a leading number and a space give a quantity. For example, "3
                // 12345" gives quantity 3 and code "12345". With "0 12345" the code is still
                // stripped, a warning is shown and the quantity stays 1. With "abc 12345" parsing
                // fails and the whole string remains the code.
                var splitCodes = strCode.Split(new[] { ' ' }, 2);
                bool hasRequeredQuantity = splitCodes.Length == 2;
                var newRequeredQuantity = 0;
                if (hasRequeredQuantity && int.TryParse(splitCodes[0], out newRequeredQuantity))
                {
                    strCode = splitCodes[1];
                    if (newRequeredQuantity > 0)
                    {
                        requeredQuantity = newRequeredQuantity;
                    }
                    else
                    {
                        MessageBox.Show(
                            string.Format("Было запрошено неположительное количество товара, равное {0}. Производится корректировка до 1.", newRequeredQuantity),
                            "Неправильное количество товара", MessageBoxButtons.OK);
                    }
                }
            }

            /* Создание информации по запрошенному рецепту */
            var retailRecipe = GetRetailRecipeSelectLotInfo();

            // SGTIN strings are looked up directly in stock by KIZ without any selection dialog;
            // every other string type goes through the lot selection form.
            var needToSearchByKiz = strType == StringType.SGTIN;
            STOCK_DETAIL findedStockDetail = null;
            if (needToSearchByKiz)
            {
                // The scanned KIZ is first corrected, then reduced to its GTIN_SGTIN form, which
                // is the value passed to the stock search.
                strCode = GTINUtilsEx.KizCorrect(Kz.UI, strCode);

                var kizItem = new KizItem() { KIZ = strCode };
                strCode = kizItem.GTIN_SGTIN;

                var stockDetailsBl = new ARMBusinessLogic.STOCK_DETAIL_BL();
                var findedStockDetails = stockDetailsBl.List(null, 0, strCode, null, null, DateTime.MinValue, retailRecipe, 2).ToList();
                var findedCount = findedStockDetails.Count;
                // When several lots share the KIZ, the cashier is warned and the first one is
                // used.
                if (findedCount > 1)
                {
                    MessageBox.Show("По данному КИЗ было найдено несколько партий! Выбирается первая из них.", "Несколько партий по КИЗ", MessageBoxButtons.OK);
                }

                if (findedStockDetails.Count > 0)
                {
                    findedStockDetail = findedStockDetails.First();
                }

                if (findedStockDetail != null)
                {
                    // The lot's KIZ list is reset to the one KIZ created for this lot, so it
                    // carries only the scanned mark into the new item.
                    findedStockDetail.Kiz.Clear();
                    kizItem = KizController.CreateKiz(findedStockDetail);
                    findedStockDetail.Kiz.Add(kizItem);
                    findedStockDetail.PICKED_QUANTITY = requeredQuantity;

                    OnCreateItemByStockDetail(new CreateItemByStockDetailEventArgs(findedStockDetail));
                }
                else
                {
                    FrmNothingFoundAlert.ShowMessage("По введенному КИЗ ничего не найдено.");
                }
            }
            else
            {
                using (var frmLotsSelect = new FrmLotsSelectAp())
                {
                    frmLotsSelect.SetFilter(strCode, retailRecipe);

                    // An exact single match in either the internal list or the external-barcode
                    // list may skip the dialog, but only for short codes; other string types with
                    // one match still fall through to the dialog.
                    if ((frmLotsSelect.List != null && frmLotsSelect.List.Count() == 1) || (frmLotsSelect.LotsByExternalBarcodeList != null && frmLotsSelect.LotsByExternalBarcodeList.Count() == 1))
                    {
                        if (strType == StringType.WareShortCode)
                        {
                            // When configured to search by internal barcode only, a match that did
                            // not come from an internal barcode is refused with a message.
                            if (AppConfigurator.IsSearchByInternalBarcodeOnly && !frmLotsSelect.InternalBarcode)
                            {
                                UtilsArm.ShowMessageInformationOK("Подбор товара в чек возможен только по внутреннему ШК");
                                return;
                            }

                            // Prefers the internal list when it has exactly one entry, otherwise
                            // takes the first entry of the external-barcode list.
                            var stockDetail = frmLotsSelect.List.Count() == 1 ? frmLotsSelect.List.First() : frmLotsSelect.LotsByExternalBarcodeList.First();
                            stockDetail.Kiz.Clear();
                            // A lot that CheckOnlyView flags is not added; focus goes back to the
                            // lot box for the next entry.
                            if (LotSelector.CheckOnlyView(stockDetail))
                            {
                                tbSelectLot.SelectAll();
                                tbSelectLot.Focus();
                                return;
                            }

                            stockDetail.PICKED_QUANTITY = requeredQuantity;
                            OnCreateItemByStockDetail(new CreateItemByStockDetailEventArgs(stockDetail));
                            return;
                        }
                    }

                    // Both lists empty for a short code means nothing to offer, so a not-found
                    // alert replaces the dialog.
                    if (((frmLotsSelect.List != null && frmLotsSelect.List.Count() == 0) && (frmLotsSelect.LotsByExternalBarcodeList != null && frmLotsSelect.LotsByExternalBarcodeList.Count() == 0)) && strType == StringType.WareShortCode)
                    {
                        FrmNothingFoundAlert.ShowMessage();
                        return;
                    }

                    var dialogResult = frmLotsSelect.ShowDialog();
                    var stockDetailLot = frmLotsSelect.CurrentStockDetail;
                    // KIZ marks are cleared on the selected lot before the result is checked,
                    // whatever the cashier chose.
                    stockDetailLot.Kiz.Clear();

                    if (dialogResult == DialogResult.OK)
                    {
                        // OK adds the lot only when ID_GOODS is 0 or stock is available. The
                        // quantity dialog starts at the requested amount, and cancelling it keeps
                        // that amount.
                        if (stockDetailLot.ID_GOODS == 0 || stockDetailLot.ACCESSIBLE > 0)
                        {
                            var enteredQuantity = SetAmount(stockDetailLot.ID_LOT_GLOBAL, requeredQuantity);
                            stockDetailLot.PICKED_QUANTITY = enteredQuantity ?? requeredQuantity;

                            OnCreateItemByStockDetail(new CreateItemByStockDetailEventArgs(stockDetailLot));
                            return;
                        }
                    }

                    // Yes takes the available stock, truncated to a whole number (3.7 becomes 3)
                    // as the dialog's starting value and as the fallback when the dialog is
                    // cancelled. Any other result adds nothing.
                    if (dialogResult == DialogResult.Yes)
                    {
                        var enteredQuantity = SetAmount(stockDetailLot.ID_LOT_GLOBAL, (int)stockDetailLot.ACCESSIBLE);
                        stockDetailLot.PICKED_QUANTITY = enteredQuantity ?? (int)stockDetailLot.ACCESSIBLE;

                        OnCreateItemByStockDetail(new CreateItemByStockDetailEventArgs(stockDetailLot));
                        return;
                    }
                }
            }
        }

        public event EventHandler<EventArgs<CreateItemByStockDetailEventArgs>> CreateItemByStockDetailRequest;
        private void OnCreateItemByStockDetail(CreateItemByStockDetailEventArgs e)
        {
            if (CreateItemByStockDetailRequest != null)
            {
                // The create-item arguments are wrapped in the generic EventArgs so the subscriber
                // receives the stock detail, and for row picks also the order line.
                this.CreateItemByStockDetailRequest(this, new EventArgs<CreateItemByStockDetailEventArgs>(e));
            }
        }

        private void SelectLot_ButtonClick(object sender, System.EventArgs e)
        {
            // The button opens lot selection without any filter; see the parameterless SelectLot.
            SelectLot();
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);

            // Read-only mode only marks the title; the scanner is subscribed only when editing is
            // possible, and any failure to subscribe is ignored.
            if (_isReadOnly)
            {
                this.Text += " (Только просмотр)";
            }
            else
            {
                try
                {
                    SerialPortManager.Instance.DataReceived += SerialPortListenerOnDataReceived;
                }
                catch {}
            }

            // The comment button and the lot box share one enabled state, on only when the form is
            // editable.
            this.tbComment.Button.Enabled = !_isReadOnly;
            this.tbSelectLot.Enabled = this.tbComment.Button.Enabled;

            SetFocusedControl(this.gridItems);
            // No current-row change may be raised for the first row before the form is shown, so
            // the lot box state for row 0 is set here. A first row with an income source disables
            // the box again.
            if (this.gridItems.DataGridView.Rows.Count > 0)
            {
                var item = this.gridItems.DataGridView.Rows[0].DataBoundItem as INTERNET_ORDER_ITEM;
                SetControlsState(item);
            }
        }

        private void SerialPortListenerOnDataReceived(object sender, SerialPortListenerDataReceivedEventArgs e)
        {
            // Scanned text is placed in the lot box and handled exactly as if typed and confirmed
            // with Enter.
            this.PerformSafely(() =>
            {
                tbSelectLot.Text = e.Text;
                tbSelectLot.Focus();
                EnterClick();
            });
        }

        #region Comment

        private void Comment_ButtonClick(object sender, System.EventArgs e)
        {
            using (var frm = new FrmEditDescription())
            {
                // The editor starts from the current text. Only OK replaces the comment and raises
                // the change event with the new text; any other result leaves both untouched.
                if (frm.ShowDialog(tbComment.Text) == DialogResult.OK)
                {
                    this.tbComment.Text = frm.Description;
                    OnInternetOrderDescriptionChanged();
                }
            }
        }

        public event EventHandler<EventArgs<string>> InternetOrderDescriptionChanged;
        private void OnInternetOrderDescriptionChanged()
        {
            if (this.InternetOrderDescriptionChanged != null)
            {
                this.InternetOrderDescriptionChanged(this, new EventArgs<string>(this.tbComment.Text));
            }
        }

        #endregion

        /// <summary>
        /// Only lines with no income source and no lot yet can be picked. Lines with a lot already
        /// are closed to reselection.
        /// </summary>
        private bool AllowInternetOrderItemSelectOrEdit(INTERNET_ORDER_ITEM item)
        {
            return
                   item != null &&
                   String.IsNullOrWhiteSpace(item.INCOME_SOURCE) &&
                   item.ID_LOT_GLOBAL == Guid.Empty;
        }

        /// <summary>
        /// Unlike selection, deletion ignores whether a lot is set: a line with a lot but no income
        /// source can be deleted, while a line with an income source cannot.
        /// </summary>
        private bool AllowInternetOrderItemDelete(INTERNET_ORDER_ITEM item)
        {
            return
                   item != null &&
                   String.IsNullOrWhiteSpace(item.INCOME_SOURCE);
        }

        /// <summary>Обработчик события двойного нажатия на объект сетки
        /// </summary>
        private void DataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Row index -1 is the column header row, so double-clicking headers does nothing.
            if (e.RowIndex > -1 && !_isReadOnly)
            {
                var item = gridItems.DataGridView.Rows[e.RowIndex].DataBoundItem as INTERNET_ORDER_ITEM;
                if (AllowInternetOrderItemSelectOrEdit(item))
                {
                    SelectLot(item);
                }
            }
        }

        /// <summary>Обработчик события нажатия Enter по элементу грида(изменить)
        /// </summary>
        private void InternetOrderRowEnterClick()
        {
            if (_isReadOnly)
            {
                return;
            }

            // Only the first selected row is edited, and only if it passes
            // AllowInternetOrderItemSelectOrEdit.
            if (gridItems.DataGridView.SelectedRows.Count > 0)
            {
                var item = gridItems.DataGridView.SelectedRows[0].DataBoundItem as INTERNET_ORDER_ITEM;
                if (AllowInternetOrderItemSelectOrEdit(item))
                {
                    SelectLot(item);
                }
            }
        }

        /// <summary>Обработчик события нажатия F8 по элементу грида(удалить)
        /// </summary>
        private void InternetOrderRowDeleteClick()
        {
            if (_isReadOnly)
            {
                return;
            }

            if (gridItems.DataGridView.SelectedRows.Count > 0)
            {
                var item = gridItems.DataGridView.SelectedRows[0].DataBoundItem as INTERNET_ORDER_ITEM;
                if (AllowInternetOrderItemDelete(item))
                {
                    var message = String.Format("Уверены, что хотите удалить позицию заказа \"{0}\"", item.GOODS_NAME);
                    // Only Yes sends the delete request; No and Cancel leave the line. The form
                    // removes nothing itself, the subscriber does.
                    if (UtilsArm.ShowMessageQuestionYesNoCancel(message) == DialogResult.Yes)
                    {
                        OnDeleteItemRequest(item);
                    }
                }
            }
        }

        public event EventHandler<EventArgs<INTERNET_ORDER_ITEM>> DeleteItemRequst;
        private void OnDeleteItemRequest(INTERNET_ORDER_ITEM item)
        {
            if (DeleteItemRequst != null)
            {
                this.DeleteItemRequst(this, new EventArgs<INTERNET_ORDER_ITEM>(item));
            }
        }

        #region Обработчики событий

        /// <summary>Подбор лота с фильтрацией по параметру
        /// </summary>
        private void SelectLot(string filter = null, decimal requeredQuantity = 1)
        {
            using (var frmLotsSelect = new FrmLotsSelectAp())
            {
                // With no filter, SetFilter is not called and the current row's recipe limits are
                // not applied.
                if (!string.IsNullOrEmpty(filter))
                {
                    var retailRecipe = GetRetailRecipeSelectLotInfo();
                    frmLotsSelect.SetFilter(filter, retailRecipe);
                }

                var dialogResult = frmLotsSelect.ShowDialog();
                var stockDetailLot = frmLotsSelect.CurrentStockDetail;

                if (dialogResult == DialogResult.OK)
                {
                    if (stockDetailLot.ID_GOODS == 0 || stockDetailLot.ACCESSIBLE > 0)
                    {
                        // The requested amount is capped by available stock. For example, 5
                        // requested with 3 available starts the quantity dialog at 3; 2 requested
                        // stays 2.
                        requeredQuantity = requeredQuantity > stockDetailLot.ACCESSIBLE ? Convert.ToInt32(stockDetailLot.ACCESSIBLE) : requeredQuantity;
                        var enteredQuantity = SetAmount(stockDetailLot.ID_LOT_GLOBAL, requeredQuantity);
                        // A cancelled quantity dialog results in 1, not the requested amount. A
                        // decimal entry is rounded to an integer by Convert.ToInt32, so 2.5
                        // becomes 2 and 3.5 becomes 4.
                        stockDetailLot.PICKED_QUANTITY = Convert.ToInt32(enteredQuantity != null ? enteredQuantity.Value : 1);

                        OnCreateItemByStockDetail(new CreateItemByStockDetailEventArgs(stockDetailLot));
                        return;
                    }
                }

                if (dialogResult == DialogResult.Yes)
                {
                    // Yes picks the whole available stock without the quantity dialog, truncated
                    // to an integer.
                    stockDetailLot.PICKED_QUANTITY = (int)stockDetailLot.ACCESSIBLE;

                    OnCreateItemByStockDetail(new CreateItemByStockDetailEventArgs(stockDetailLot));
                    return;
                }
            }
        }

        /// <summary>Подбор лота
        /// </summary>
        private void SelectLot(INTERNET_ORDER_ITEM aItem)
        {
            var goodsName = aItem.GOODS_NAME;
            var requeredQuantity = aItem.QUANTITY;

            using (var frmLotsSelect = new FrmLotsSelectAp())
            {
                // Lines without a goods name open the dialog unfiltered. Otherwise the search uses
                // the name, the best-before request and the lots already reserved for this order.
                if (!string.IsNullOrEmpty(goodsName))
                {
                    /* Поиск зарезервированных партий */
                    var docReserveBl = new DocumentReserve_BL();
                    var docReserveGoodsList = docReserveBl.GetDocReserveItems(aItem.ID_INTERNET_ORDER_GLOBAL);
                    // The best-before request is read from the currently selected grid row, not
                    // from aItem.
                    var selectLotInfo = new ARMBusinessLogic.SelectLotInfo(goodsName, CurrentInternetOrderItem.BEST_BEFORE_REQUEST, docReserveGoodsList);

                    /* Создание информации по запрошенному рецепту */
                    var retailRecipe = GetRetailRecipeSelectLotInfo();
                    frmLotsSelect.SetFilter(selectLotInfo, retailRecipe);
                }

                var dialogResult = frmLotsSelect.ShowDialog();
                var stockDetailLot = frmLotsSelect.CurrentStockDetail;

                if (dialogResult == DialogResult.OK)
                {
                    if (stockDetailLot.ID_GOODS == 0 || stockDetailLot.ACCESSIBLE > 0)
                    {
                        requeredQuantity = requeredQuantity > stockDetailLot.ACCESSIBLE
                            ? Convert.ToInt32(stockDetailLot.ACCESSIBLE)
                            : requeredQuantity;
                        var enteredQuantity = SetAmount(stockDetailLot.ID_LOT_GLOBAL, requeredQuantity);
                        stockDetailLot.PICKED_QUANTITY = Convert.ToInt32(enteredQuantity != null
                            ? enteredQuantity.Value
                            : 1);

                        // Passing aItem with the stock detail lets the subscriber fill this
                        // existing order line instead of creating a new one; the Yes branch below
                        // does the same.
                        OnCreateItemByStockDetail(new CreateItemByStockDetailEventArgs(stockDetailLot, aItem));
                        return;
                    }
                }

                if (dialogResult == DialogResult.Yes)
                {
                    stockDetailLot.PICKED_QUANTITY = (int)stockDetailLot.ACCESSIBLE;

                    OnCreateItemByStockDetail(new CreateItemByStockDetailEventArgs(stockDetailLot, aItem));
                    return;
                }
            }
        }

        private void SelectLot()
        {
            // Opens the full lot list with a starting quantity of 1 and no filter or recipe
            // limits.
            SelectLot(null, Convert.ToDecimal(1));
        }
        
        #endregion
    }

    #endregion
}

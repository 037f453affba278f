/*
 * Drives the edit form for one internet order: it locks the order, wires the form's events to
 * handlers that add stock lots and marking codes, delete rows, recalculate and save, and releases
 * the lock when the form closes. ShowView must run first, because it sets the order, the request
 * rows and the read-only flag that every handler reads. Adding stock moves quantity from a
 * placeholder row with an empty lot into a row tied to a concrete lot, and copies request and
 * recipe data into it. Saving checks marking codes and request rules, stores the order, reloads it
 * and may move it to the processing state.
 */
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasherNew.Forms;
using ralraRex.ARMCasherNew.Properties;
using ralraRex.ARMCasherNew.View;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.InternetOrder.BusinessLogic;
using ralraRex.InternetOrder.BusinessLogic.Validation;
using ralraRex.InternetOrder.BusinessObjects;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Presentations.BasePresentations;
using ralraRex.MetaData;
using ralraRex.MetaData.Core.Interfaces;
using ralraRex.MetaData.Server;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ralraRex.ARMCasherNew.Presenter
{
    /// <summary>
    /// Owns the form it is given and subscribes to its events in the constructor. Dispose disposes
    /// that form.
    /// </summary>
    public class InternetOrderPresenter: IDisposable
    {
        /// <summary>
        /// Business-logic object used for every load, save, recalculation and state change of the
        /// order and its request rows.
        /// </summary>
        private ralraRex.InternetOrder.BusinessLogic.INTERNET_ORDER_BL _efIoBl = new ralraRex.InternetOrder.BusinessLogic.INTERNET_ORDER_BL();
        INTERNET_ORDER _internetOrder;
        /// <summary>
        /// Starts as true, so save handlers do nothing until ShowView has decided whether the order
        /// may be edited.
        /// </summary>
        private bool _isReadOnly = true;
        /// <summary>
        /// An order in any of these document states opens read-only and is never locked.
        /// </summary>
        private string[] _readOnlyStates = new string[] { "DONE", "PRINTED", "DELETE", "CANCEL", "SENT" };
        /// <summary>
        /// Request rows of the current order, loaded once in ShowView and searched by
        /// GetInternetOrderRequestItem when a new lot row is created.
        /// </summary>
        List<INTERNET_ORDER_REQUEST_ITEM> _internetOrderRequest;

        private FrmInternetOrder View { get; set; }

        public InternetOrderPresenter(FrmInternetOrder view)
        {
            View = view;

            view.InternetOrderChanged += View_InternetOrderChanged;
            View.SaveAndCloseRequest += View_SaveAndCloseRequest;
            View.SaveRequest += View_SaveRequest;
            View.CreateItemByStockDetailRequest += View_CreateItemByStockDetailRequest;
            View.DeleteItemRequst += View_DeleteItemRequst;
            View.PrintInternetOrderRequest += View_PrintInternetOrderRequest;
            View.InternetOrderDescriptionChanged += view_InternetOrderDescriptionChanged;
            View.FormClosed += View_FormClosed;
        }

        #region Public API
        /// <summary>
        /// Sets up state for the given order and shows the form. A null order throws before any
        /// state changes.
        /// </summary>
        public void ShowView(INTERNET_ORDER internetOrder)
        {
            if (internetOrder == null)
            {
                throw new ArgumentNullException("INTERNET_ORDER");
            }

            _internetOrder = internetOrder;
            _internetOrderRequest = _efIoBl.GetInternetOrderRequestItems(_internetOrder.ID_INTERNET_ORDER_GLOBAL);

            // The lock is only attempted when the state is editable, because || stops at a
            // read-only state. A failed lock also makes the form read-only.
            _isReadOnly = _readOnlyStates.Contains(_internetOrder.DOCUMENT_STATE)
                || !TryLockInternetOrder();

            View.Bind(_internetOrder);
            View.ShowDialog(_isReadOnly);
        }

        /// <summary>
        /// Пытается блокировать интернет-заказ
        /// </summary>
        /// <returns>True - интернет-заказ заблокирован.<br/>False - интернет-заказ занят</returns>
        private bool TryLockInternetOrder()
        {
            // With no order set there is nothing to lock, and the method reports success.
            if (_internetOrder == null)
            {
                return true;
            }

            // Each attempt builds a lock object from the server connection string, keyed by the
            // table name and the order's global id.
            DataService_BL ds = new DataService_BL(MultiServerBL.ServerConnectionString);
            MetaBindableLock mLock = new MetaBindableLock(ds, "INTERNET_ORDER", _internetOrder.ID_INTERNET_ORDER_GLOBAL);

            // Retries until the lock is taken or the user gives up. Choosing Close in UnlockForm
            // releases the existing lock and loops back to try again. Any other choice returns
            // false, so the order opens read-only.
            while (true)
            {
                try
                {
                    mLock.Lock();
                    return true;
                }
                catch (LockException lEx)
                {
                    UnlockOption unlockOption = UnlockForm.Show(lEx);
                    if (unlockOption == UnlockOption.Close)
                    {
                        UnlockInternetOrder();
                        continue;
                    }

                    return false;
                }
            }
        }

        /// <summary>
        /// Освобождение блокировки интернет-заказа
        /// </summary>
        private void UnlockInternetOrder()
        {
            if (_internetOrder != null)
            {
                // Builds a fresh lock object with the same table name and id as
                // TryLockInternetOrder, so it targets the same lock record.
                DataService_BL ds = new DataService_BL(MultiServerBL.ServerConnectionString);
                MetaBindableLock mLock = new MetaBindableLock(ds, "INTERNET_ORDER", _internetOrder.ID_INTERNET_ORDER_GLOBAL);
                mLock.Unlock();
            }
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Валидация выбранного интернет-заказа, перед его сохранением
        /// </summary>
        private static void ValidateInternetOrder(INTERNET_ORDER internetOrder)
        {
            // Runs before every save. Only rows marked IS_KIZ get marking-code checks, and then
            // every row is checked against the request rules. The first failure throws, and the
            // save handlers catch it and show it.
            if (internetOrder == null)
            {
                throw new System.ArgumentNullException("internetOrder");
            }

            ValidatableList<INTERNET_ORDER_ITEM> items = internetOrder.Items;
            var kizItems = items
                .Where(i => i.IS_KIZ)
                .ToList();
            kizItems.Foreach(ValidateKiz);

            ValidateOrderWithRequest(internetOrder);
        }

        /// <summary>
        /// Throws unless the row is marked, has exactly one scanned code per unit, and every code
        /// is ready. For example, QUANTITY 3 with 2 codes fails with "(2 из 3)".
        /// </summary>
        private static void ValidateKiz(INTERNET_ORDER_ITEM item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            var goodsName = item.GOODS_NAME;

            if (!item.IS_KIZ)
            {
                throw new Exception(
                    string.Format("Товар {0} не является маркированным.", goodsName)
                    );
            }

            var kizs = item.Kiz;

            var kizCount = kizs.Count;
            var quantity = item.QUANTITY;
            if (kizCount != quantity)
            {
                throw new Exception(
                    string.Format("Для позиции {0} не отсканированы КИЗ ({1} из {2})",
                            goodsName,
                            kizCount,
                            quantity));
            }

            // The first code not yet ready is the one reported in the message.
            var kizItem = kizs.FirstOrDefault(k => !k.IS_READY);
            if (kizItem != null)
            {
                var kiz = kizItem.GTIN_SGTIN;
                throw new Exception(
                    string.Format("Для позиции {0} КИЗ {1} еще не обработан в системе ГИС Маркировка", goodsName, kiz)
                    );
            }
        }

        /// <summary>
        /// Валидация интернет-заказа с привязкой к заявкам
        /// </summary>
        private static void ValidateOrderWithRequest(INTERNET_ORDER aInternetOrder)
        {
            // Validation is scoped to the order's global id. Each row is checked in turn, and the
            // first non-blank error message throws, with the row's goods name appended on a new
            // line.
            var locValidateManager = new InternetOrderValidateManager(aInternetOrder.ID_INTERNET_ORDER_GLOBAL);
            aInternetOrder.Items.ForEach(x =>
            {
                InternetOrderByRequestValidationError locValidError = locValidateManager.Validate(aInternetOrder, x);
                if (!string.IsNullOrWhiteSpace(locValidError.Message))
                {
                    var str = locValidError.Message + "\n  -> " + x.GOODS_NAME;
                    throw new Exception(str);
                }
            });
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Validates, saves and reloads the order, then moves it to the processing state with the
        /// calculated discount if both readiness checks pass. The form closes after a successful
        /// save even when those checks fail and an error is shown. Only an exception keeps it open.
        /// In read-only mode the handler silently does nothing.
        /// </summary>
        private void View_SaveAndCloseRequest(object sender, EventArgs e)
        {
            if (_isReadOnly)
            {
                return;
            }

            try
            {
                ValidateInternetOrder(_internetOrder);
                _efIoBl.Save(_internetOrder);
                // Reloads from storage so the readiness checks and the state change work on the
                // saved version of the order.
                _internetOrder = _efIoBl.Load(_internetOrder.ID_INTERNET_ORDER_GLOBAL);

                if (ralraRex.InternetOrder.PresentationControllers.InternetOrdersPresenter.IsInternetOrderReadyForProcess(_internetOrder))
                {
                    if (ralraRex.InternetOrder.PresentationControllers.InternetOrdersPresenter.IsInternetOrderItemReadyForProcessAuto(_internetOrder))
                    {           
                        _efIoBl.SetDocState_PROC(_internetOrder.ID_INTERNET_ORDER_GLOBAL, _efIoBl.CalcDiscount(_internetOrder), String.Empty);
                    }
                    else
                    {
                        this.View.ShowError(new Exception("Ошибка создания отложенного чека для интернет-заказа (в интернет-заказе есть позиции, по которым партия не определена"), null);
                    }
                }
                else
                {
                    this.View.ShowError(new Exception("Ошибка создания отложенного чека для интернет-заказа (ограничение статусами)"), null);
                }

                this.View.Close();
            }
            catch (Exception ex)
            {
                this.View.ShowError(ex, null);
            }
        }

        /// <summary>
        /// Same validation as save-and-close, but the form stays open. The confirmation appears
        /// only when Save returns true.
        /// </summary>
        private void View_SaveRequest(object sender, EventArgs e)
        {
            if (_isReadOnly)
            {
                return;
            }

            try
            {
                ValidateInternetOrder(_internetOrder);
                if (_efIoBl.Save(_internetOrder))
                {
                    View.ShowMessage("Заказ сохранён", null);
                }
            }
            catch (Exception ex)
            {
                View.ShowError(ex, null);
            }
        }
        #region View_CreateItemByStockDetailRequest 

        /// <summary>
        /// Copies the request-row link, the request best-before date and all recipe fields from a
        /// request row onto an order row.
        /// </summary>
        private static void CopyAdditionalDataToChildItem(INTERNET_ORDER_REQUEST_ITEM baseItem, INTERNET_ORDER_ITEM childItem)
        {
            childItem.ID_INTERNET_ORDER_REQUEST_ITEM = baseItem.ID_INTERNET_ORDER_REQUEST_ITEM;
            childItem.BEST_BEFORE_REQUEST = baseItem.BEST_BEFORE;
            childItem.RECIPE_SOURCE = baseItem.RECIPE_SOURCE;
            childItem.RECIPE_NUMBER = baseItem.RECIPE_NUMBER;
            childItem.RECIPE_TYPE = baseItem.RECIPE_TYPE;
            childItem.RECIPE_NAME = baseItem.RECIPE_NAME;
            childItem.RECIPE_MNN = baseItem.RECIPE_MNN;
            childItem.RECIPE_DOSAGE = baseItem.RECIPE_DOSAGE;
            childItem.RECIPE_PACKING = baseItem.RECIPE_PACKING;
            childItem.RECIPE_BENEFIT_PRICE = baseItem.RECIPE_BENEFIT_PRICE;
            childItem.RECIPE_BENEFIT_AMOUNT = baseItem.RECIPE_BENEFIT_AMOUNT;
            childItem.RECIPE_BENEFIT_ID = baseItem.RECIPE_BENEFIT_ID;
            childItem.RECIPE_DATE = baseItem.RECIPE_DATE;
        }

        /// <summary>
        /// Adds a picked stock lot to the order. If the order already has an editable row for the
        /// lot, that row gets more codes or more quantity. Otherwise a new row built for the lot is
        /// added. Then the quantity is taken from a matching placeholder row with an empty lot. If
        /// a marking code fails validation, or the lot has too little stock, the handler shows a
        /// message and changes nothing.
        /// </summary>
        private void View_CreateItemByStockDetailRequest(object sender, EventArgs<CreateItemByStockDetailEventArgs> e)
        {
            try
            {
                STOCK_DETAIL stockDetail = e.Instance.StockDetail;
                INTERNET_ORDER_ITEM selectedItem = e.Instance.Item;
                int pickQuantity = stockDetail.PICKED_QUANTITY;
                Guid idLot = stockDetail.ID_LOT_GLOBAL;
                // A selected row for a different product is ignored, so request data is then
                // looked up by code or goods instead.
                selectedItem = selectedItem != null && selectedItem.ID_GOODS != stockDetail.ID_GOODS ? null : selectedItem;

                INTERNET_ORDER_ITEM newOrderItem = _efIoBl.GetItemByLot(_internetOrder, idLot);
                var kizs = stockDetail.Kiz;
                var isKiz = kizs.Count != 0;
                var items = _internetOrder.Items;
                if (isKiz)
                {
                    foreach (var kiz in kizs)
                    {
                        // Every picked code is checked against the current rows before any change
                        // is made, so one bad code rejects the whole pick.
                        var locKizOnAttachValidationMessage = KizController.GetKizErrorMessageOnAttach(items, kiz, false);
                        if (!string.IsNullOrWhiteSpace(locKizOnAttachValidationMessage))
                        {
                            this.View.ShowMessage(locKizOnAttachValidationMessage, "Ошибка");
                            return;
                        }
                    }
                }

                bool bNewItemRequired = true;

                // Only rows with a blank INCOME_SOURCE count as editable, both for lot matching
                // and for placeholder reduction.
                List<INTERNET_ORDER_ITEM> locInternetOrderBLOrderItemsForEditing = items
                    .Where(item => string.IsNullOrWhiteSpace(item.INCOME_SOURCE))
                    .ToList();

                // Placeholder rows have an empty lot id and are excluded, so only a real lot row
                // can be reused.
                var locItemForEdit = locInternetOrderBLOrderItemsForEditing
                    .FirstOrDefault(item => item.ID_LOT_GLOBAL == newOrderItem.ID_LOT_GLOBAL && item.ID_LOT_GLOBAL != Guid.Empty);
                if (locItemForEdit != null)
                {
                    var quantity = locItemForEdit.QUANTITY;
                    // For a marked row that has fewer codes than its quantity, the picked codes
                    // only fill in missing scans. Quantity stays unchanged and no placeholder is
                    // reduced. For example, QUANTITY 3 with 1 code just gains the new codes.
                    if (isKiz && locItemForEdit.Kiz.Count < quantity)
                    {
                        locItemForEdit.Kiz.AddRange(kizs);
                        bNewItemRequired = false;
                    }
                    else
                    {
                        // Available stock for the lot is the remaining quantity plus this row's
                        // reserve. For example, QUANTITY_REM 2 + RESERVE 3 = 5; with 3 already in
                        // the order and 4 picked, 7 exceeds 5 and the pick is refused.
                        var existsQuantity = locItemForEdit.QUANTITY_REM + locItemForEdit.RESERVE;
                        var newQuant = quantity + pickQuantity;
                        if (existsQuantity < newQuant)
                        {
                            var str = string.Format(
                                "Количество выбранной партии превышает доступное количество.\n\nВыбранной партии доступно: {0}\nВыбранной партии в заказе: {1}\nПопытка добавить еще: {2}",
                                existsQuantity, quantity, pickQuantity);
                            this.View.ShowMessage(str, "Ошибка");
                            return;
                        }

                        locItemForEdit.Kiz.AddRange(kizs);
                        locItemForEdit.QUANTITY = newQuant;
                    }

                }
                else
                {
                    // A lot with no editable row gets the row from GetItemByLot, linked to this
                    // order, and takes request data from a matching request row when one is found.
                    newOrderItem.ID_INTERNET_ORDER_GLOBAL = _internetOrder.ID_INTERNET_ORDER_GLOBAL;
                    var iteminfo = GetInternetOrderRequestItem(newOrderItem, selectedItem);
                    if (iteminfo != null)
                    {
                        CopyAdditionalDataToChildItem(iteminfo, newOrderItem);
                    }
                    
                    newOrderItem.Kiz.AddRange(kizs);
                    newOrderItem.QUANTITY += pickQuantity;
                    items.Add(newOrderItem);
                }

                if (bNewItemRequired)
                {
                    // Prefers a placeholder with the same code and the same request row, then any
                    // placeholder with the same code. For example, a placeholder of 5 with 2
                    // picked drops to 3; with 5 picked it reaches 0 and is removed.
                    INTERNET_ORDER_ITEM itemRemaining = locInternetOrderBLOrderItemsForEditing
                        .FirstOrDefault(item => item.CODE == newOrderItem.CODE && item.ID_INTERNET_ORDER_REQUEST_ITEM == newOrderItem.ID_INTERNET_ORDER_REQUEST_ITEM && item.ID_LOT_GLOBAL == Guid.Empty);

                    if (itemRemaining == null)
                    {
                        itemRemaining = locInternetOrderBLOrderItemsForEditing
                            .FirstOrDefault(item => item.CODE == newOrderItem.CODE && item.ID_LOT_GLOBAL == Guid.Empty);
                    }
                    if (itemRemaining != null)
                    {
                        itemRemaining.QUANTITY = itemRemaining.QUANTITY - pickQuantity;
                        if (itemRemaining.QUANTITY <= 0)
                        {
                            items.Remove(itemRemaining);
                        }
                    }
                }

                // Recalculation runs after every successful change and may replace _internetOrder
                // through ref before the view refreshes.
                _efIoBl.RecalcItems(ref _internetOrder);
                this.View.RefreshView();
            }
            catch (Exception ex)
            {
                View.ShowError(ex, null);
            }
        }

        /// <summary>
        /// Finds the request row for a new lot row. It uses the selected row's request link, or
        /// else the first editable placeholder with the same code. Without either, it takes the
        /// first request for the same goods with an equal best-before date, and falls back to one
        /// with no best-before date. Returns null when nothing matches.
        /// </summary>
        private INTERNET_ORDER_REQUEST_ITEM GetInternetOrderRequestItem(INTERNET_ORDER_ITEM aNewIoItem, INTERNET_ORDER_ITEM aIoItem)
        {
            INTERNET_ORDER_REQUEST_ITEM reqDetINT = null;
            if (aIoItem == null)
            {
                var locInternetOrderBLOrderItemsForEditing = _internetOrder.Items
                    .Where(item => string.IsNullOrWhiteSpace(item.INCOME_SOURCE))
                    .ToList();
                
                aIoItem = locInternetOrderBLOrderItemsForEditing
                    .FirstOrDefault(item => item.CODE == aNewIoItem.CODE && item.ID_LOT_GLOBAL == Guid.Empty);
            }

            if (aIoItem == null)
            {
                var productsWithoutBDate = _internetOrderRequest
                    .FirstOrDefault(x => x.ID_GOODS == aNewIoItem.ID_GOODS
                        && x.BEST_BEFORE == aNewIoItem.BEST_BEFORE_GOODS);

                if (productsWithoutBDate == null)
                {
                    productsWithoutBDate = _internetOrderRequest
                        .FirstOrDefault(x => x.ID_GOODS == aNewIoItem.ID_GOODS
                            && !x.BEST_BEFORE.HasValue);
                }

                reqDetINT = productsWithoutBDate;
            }
            else
            {
                reqDetINT = _internetOrderRequest.FirstOrDefault(x => x.ID_INTERNET_ORDER_REQUEST_ITEM == aIoItem.ID_INTERNET_ORDER_REQUEST_ITEM);
            }

            return reqDetINT;
        }

        /// <summary>
        /// Обновление интернет-заказа
        /// </summary>
        private void UpdateInternetOrderByItem(INTERNET_ORDER_ITEM item, int pickedQuantity)
        {
            var locInternetOrderBLOrderItemsForEditing = _internetOrder.Items
                .Where(i => i.CODE == item.CODE && i.ID_LOT_GLOBAL == Guid.Empty)
                .ToList();
            if (locInternetOrderBLOrderItemsForEditing.Count > 0)
            {
                INTERNET_ORDER_ITEM itemRemaining = locInternetOrderBLOrderItemsForEditing.First();

                itemRemaining.QUANTITY = itemRemaining.QUANTITY - pickedQuantity;
                if (itemRemaining.QUANTITY < 1)
                {
                    _internetOrder.Items.Remove(itemRemaining);
                }
            }
        }
        #endregion

        /// <summary>
        /// Removes the first row whose global id matches the one sent by the form and refreshes it.
        /// If no row matches, nothing happens.
        /// </summary>
        private void View_DeleteItemRequst(object sender, EventArgs<INTERNET_ORDER_ITEM> e)
        {
            var lst = _internetOrder.Items.Where(i => i.ID_INTERNET_ORDER_ITEM_GLOBAL == e.Instance.ID_INTERNET_ORDER_ITEM_GLOBAL);
            if (lst.Count() > 0)
            {
                var item = lst.First();
                _internetOrder.Items.Remove(item);

                View.RefreshView();
            }
        }

        /// <summary>
        /// Any change reported by the form triggers a recalculation, which may replace the order
        /// object. Errors are shown and not rethrown.
        /// </summary>
        private void View_InternetOrderChanged(object sender, EventArgs e)
        {
            try
            {
                _efIoBl.RecalcItems(ref _internetOrder);
            }
            catch (Exception ex)
            {
                View.ShowError(ex, null);
            }
        }

        private void View_PrintInternetOrderRequest(object sender, EventArgs e)
        {
        }

        #region view_InternetOrderDescriptionChanged
        /// <summary>
        /// Writes the description text from the form straight into the order's COMMENTS. It is
        /// stored only when a later save runs.
        /// </summary>
        void view_InternetOrderDescriptionChanged(object sender, EventArgs<string> e)
        {
            _internetOrder.COMMENTS = e.Instance;
        }
        #endregion
        /// <summary>
        /// Closing the form releases the lock only if this form took it, that is when the order was not opened read-only.
        /// </summary>
        private void View_FormClosed(object sender, EventArgs e)
        {
            if (!_isReadOnly)
                UnlockInternetOrder();
        }

        #endregion

        public void Dispose()
        {
            this.View?.Dispose();
        }
    }

    /// <summary>
    /// Carries a picked stock detail and, optionally, the order row selected when it was picked.
    /// </summary>
    public class CreateItemByStockDetailEventArgs : EventArgs
    {
        public STOCK_DETAIL StockDetail { get; set; }
        public INTERNET_ORDER_ITEM Item { get; set; }

        /// <summary>
        /// Конструктор задает только строку РНД
        /// </summary>
        public CreateItemByStockDetailEventArgs(STOCK_DETAIL aStockDetail)
        {
            StockDetail = aStockDetail;
            Item = null;
        }

        /// <summary>
        /// Item may be a row for a different product. The handler then discards it.
        /// </summary>
        public CreateItemByStockDetailEventArgs(STOCK_DETAIL aStockDetail, INTERNET_ORDER_ITEM aItem)
        {
            StockDetail = aStockDetail;
            Item = aItem;
        }
    }
}

/*
 * Drives the internet-order list dialog. The constructor subscribes to the view's events, and each
 * handler queries or updates orders through one shared INTERNET_ORDER_BL instance, then refreshes
 * the view or shows the error it caught. Handlers that change state load a fresh copy of the order
 * and check its document or hub-invoice state through InternetOrderValidation. On success they
 * copy the new state onto the instance from the event args. Issuing an already processed order
 * builds its deposit cheque, stores it in _cheque and closes the dialog, so that cheque reaches
 * the caller only when the dialog was opened through ShowView.
 */
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasherNew.View;
using ralraRex.ARMCasherNew.Forms;
using ralraRex.ARMUtils;
using ralraRex.CommonEx;
using ralraRex.InternetOrder.BusinessLogic;
using ralraRex.InternetOrder.BusinessObjects;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ralraRex.ARMCasherNew.Validation;


namespace ralraRex.ARMCasherNew.Presenter
{
    /// <summary>
    /// Презентер для справочника ИЗ
    /// </summary>
    public class InternetOrdersPresenter : IDisposable
    {
        /// <summary>
        /// Статусы интернет-заказов, из которых допускается создание отложенного чека.
        /// </summary>
        private static readonly string[] ReadyForChequeStates =
            {
                "NEW",
                "SAVE",
                "WAIT"
            };

        /// <summary>
        /// Получить или задать ссылку на форму интернет-заказа.
        /// </summary>
        private IInternetOrderView View { get; set; }

        /// <summary>
        /// Доступ к бизнес-логике для работы с интернет-заказами из БД.
        /// </summary>
        private INTERNET_ORDER_BL _efIoBl = new INTERNET_ORDER_BL();


        /// <summary>
        /// Конструктор для инициализации работы с формой Интернет-заказов.
        /// </summary>
        /// <param name="view"></param>
        public InternetOrdersPresenter(IInternetOrderView view)
        {
            // The view must be assigned before any subscription below, since every handler reads
            // it back through View.
            View = view;

            // A filter change reloads the list, and the four Activated events load the detail grid
            // of the order currently selected in the view.
            View.FilterChanged += View_FilterChanged;
            View.RequestItemsActivated += RequestItemsActivated;
            View.InternetOrderItemsActivated += InternetOrderItemsActivated;
            View.ChequeItemsActivated += ChequeItemsActivated;
            View.InvoiceItemsActivated += InvoiceItemsActivated;

            // Action requests; each handler gets the order row in
            // EventArgs<INTERNET_ORDER>.Instance and does its own state checks.
            View.IssueInternetOrder += View_IssueInternetOrder;
            View.SelectionLotsOnRobotStoresRequest += View_SelectionLotsOnRobotStoresRequest;
            View.CreateChequeRequest += View_CreateChequeRequest;

            View.RollbackDocStatusToSaveRequest += View_RollbackDocStatusToSaveRequest;
            View.ProcInvoiceFromHub += View_ProcInvoiceFromHub;
            View.PrintInternetOrderRequest += view_PrintInternetOrderRequest;

            View.InternetOrderReleaseLockToRequest += view_InternetOrderReleaseLockToRequest;
        }


        /// <summary>
        /// Освободить ресурсы, Dispose.
        /// </summary>
        public void Dispose()
        {
            // Only the view is disposed here; a view that does not implement IDisposable is left
            // untouched.
            var disposable = View as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }


        /// <summary>
        /// Вернуть true, если включен режим просмотра информации с наперед заданными параметрами фильтр (поиска).
        /// </summary>
        public bool InSearchInfoMode
        {
            get { return View.InSearchInfoMode; }
        }


        /// <summary>
        /// Показать форму интернет-заказов и вернуть выданный чек.
        /// </summary>
        /// <param name="cheque">Чек выданного интернет-заказа.</param>
        public void ShowView(out CHEQUE cheque)
        {
            // Blocks until the dialog closes. _cheque is set only by View_IssueInternetOrder for
            // an order in state PROC, so otherwise the out value is null, or whatever an earlier
            // issue on this same presenter left there.
            View.ShowDialog();
            cheque = _cheque;
        }


        /// <summary>
        /// Задать фильтр интернет-заказов.
        /// </summary>
        /// <param name="searchInfo">
        /// Фильтры интернет-зака.
        /// </param>
        public void SetFilter(InternetOrderSearchInfo searchInfo)
        {
            // Null is rejected here rather than passed on to the view.
            if (searchInfo == null)
            {
                throw new ArgumentNullException("searchInfo");
            }

            View.SetFilter(searchInfo);
        }


        /// <summary>
        /// Обновление данных поиска интернет-заказов.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"><see cref="InternetOrdersFilterChangedEventArgs" /></param>
        private void View_FilterChanged(object sender, InternetOrdersFilterChangedEventArgs e)
        {
            try
            {
                // Filtering by date range, show-all and delivery flags and the filter text happens
                // in this business-layer call; the code below only filters further and sorts.
                List<INTERNET_ORDER> ordersData = _efIoBl.GetInternetOrders(e.DateFrom, e.DateTo, e.IsShowAll,
                                                                            e.isShowDelivery, e.Filter);

                // Orders in state PROC_INV_OUT are never shown; when none are left, an empty list
                // is bound rather than null, so the view still gets a list to clear itself with.
                IEnumerable<INTERNET_ORDER> filteredOrders =
                    ordersData.Where(i => i.DOCUMENT_STATE != "PROC_INV_OUT");

                if (filteredOrders.Any())
                {
                    ordersData = filteredOrders.ToList();
                }
                else
                {
                    ordersData = new List<INTERNET_ORDER>();
                }

                // Orders are sorted by numeric document number, highest first; e.g. numbers "105",
                // "98" and "A12" map to 105, 98 and -1 and appear in that order.
                List<INTERNET_ORDER> orders =
                    ordersData.OrderByDescending(io => ConvertDocNumberToInt(io.NUMBER_DOC)).ToList();

                View.Bind(orders);
            }
            catch (Exception ex)
            {
                View.ShowError(ex);
            }
        }

        /// <summary>
        /// Метод преобестует номер Заказа в тип int
        /// </summary>
        /// <param name="docNumber"></param>
        /// <returns></returns>
        private int ConvertDocNumberToInt(string docNumber)
        {
            int res;

            // TryParse fails for null, empty, non-numeric or out-of-range text such as
            // "3000000000", and all of these map to -1, so they sort after every non-negative
            // number.
            var isParsed = int.TryParse(docNumber, out res);

            if (!isParsed)
            {
                // если не удалось приравянть значение входного параметра к int
                return -1;
            }

            return res;
        }

        private void RequestItemsActivated(object sender, EventArgs e)
        {
            try
            {
                // With no order selected, null is bound so the detail grid is cleared; the order,
                // cheque and invoice item handlers below follow the same pattern.
                List<INTERNET_ORDER_REQUEST_ITEM> items = null;
                if (View.CurrentInternetOrder != null)
                {
                    items = _efIoBl.GetInternetOrderRequestItems(View.CurrentInternetOrder.ID_INTERNET_ORDER_GLOBAL);
                }
                View.Bind(items);
            }
            catch (Exception ex)
            {
                View.ShowError(ex);
            }
        }

        private void InternetOrderItemsActivated(object sender, EventArgs e)
        {
            try
            {
                List<INTERNET_ORDER_ITEM> items = null;
                if (View.CurrentInternetOrder != null)
                {
                    items = _efIoBl.GetInternetOrderItems(View.CurrentInternetOrder.ID_INTERNET_ORDER_GLOBAL);
                }
                View.Bind(items);
            }
            catch (Exception ex)
            {
                View.ShowError(ex);
            }
        }

        private void ChequeItemsActivated(object sender, EventArgs e)
        {
            try
            {
                List<INTERNET_ORDER_CHEQUE_ITEM> items = null;
                if (View.CurrentInternetOrder != null)
                {
                    items = _efIoBl.GetInternetOrderChequeItems(View.CurrentInternetOrder.ID_INTERNET_ORDER_GLOBAL);
                }
                View.Bind(items);
            }
            catch (Exception ex)
            {
                View.ShowError(ex);
            }
        }

        private void InvoiceItemsActivated(object sender, EventArgs e)
        {
            try
            {
                List<INTERNET_ORDER_INVOICE_ITEM> items = null;
                if (View.CurrentInternetOrder != null)
                {
                    items = _efIoBl.GetInternetOrderInvoiceItems(View.CurrentInternetOrder.ID_INTERNET_ORDER_GLOBAL);
                }
                View.Bind(items);
            }
            catch (Exception ex)
            {
                View.ShowError(ex);
            }
        }

        /// <summary>Запрос на подбор товара интернет-заказа на остаток роботов.</summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void View_SelectionLotsOnRobotStoresRequest(object sender, EventArgs<INTERNET_ORDER> e)
        {
            try
            {
                // Lots are looked up on the robot store first; only if the business layer then
                // reports the order ready is it reloaded, its discount calculated from that copy
                // and its state set to PROC.
                _efIoBl.FindLotOnStoreOfRobot(e.Instance.ID_INTERNET_ORDER_GLOBAL, false);

                if (_efIoBl.IsInternetOrderReadyForProcess(e.Instance.ID_INTERNET_ORDER_GLOBAL))
                {
                    var io = _efIoBl.Load(e.Instance.ID_INTERNET_ORDER_GLOBAL);
                    _efIoBl.SetDocState_PROC(e.Instance.ID_INTERNET_ORDER_GLOBAL, _efIoBl.CalcDiscount(io),
                                             string.Empty);
                }

                // The list is refreshed in both cases, whether or not the order was moved to PROC.
                View.RefreshData();
            }
            catch (Exception ex)
            {
                View.ShowError(ex);
            }
        }


        /// <summary>
        /// Запрос на выдачу клиенту интернет-заказ (создание или открытие чека).
        /// </summary>
        /// <param name="sender">Источник: <see cref="IInternetOrderView" />.</param>
        /// <param name="e"><see cref="EventArgs{INTERNET_ORDER}" /></param>
        private void View_IssueInternetOrder(object sender, EventArgs<INTERNET_ORDER> e)
        {
            try
            {
                // если в интернет-заказет статус обработан, то выдаем предварительно созданный чек
                if (e.Instance.DOCUMENT_STATE == "PROC")
                {
                    // For an order already in PROC, the cheque created earlier is rebuilt from the
                    // local server: the header via LoadDepositCheque, payments selected by the
                    // cheque's global id, then its items appended to CHEQUE_ITEMS.
                    var chequeBl = new CHEQUE_BL();
                    var chequePaymentBl = new CHEQUE_PAYMENT_BL();

                    INTERNET_ORDER io = e.Instance;
                    Guid chequeGlobalID = io.ID_CHEQUE_GLOBAL;

                    const ServerType source = ServerType.Local;

                    CHEQUE cheque = chequeBl.LoadDepositCheque(chequeGlobalID, source, false);
                    cheque.SetChequePayments(
                        chequePaymentBl.List(string.Format("ID_CHEQUE_GLOBAL = '{0}'", chequeGlobalID), source));

                    cheque.CHEQUE_ITEMS.AddRange(chequeBl.ListChequeItem(chequeGlobalID, source));

                    // Items are marked as internet-order items and the online-acquiring flag is
                    // copied from the order's prepayment flag before SetDigitalChequeInfo runs;
                    // the cheque is then kept for ShowView and the dialog closed.
                    cheque.MarkItemsAsInternetOrder();
                    cheque.IS_ONLINE_INTERNET_AQUIRING = io.INTERNET_ORDER_PREPAYMENT;
                    cheque.SetDigitalChequeInfo();
                    _cheque = cheque;
                    
                    View.Close();
                }
                    // если не обработан, то открываем интернет-заказ
                else
                {
                    // Any other state opens the single-order form on a freshly loaded copy; the
                    // list is refreshed once that form returns, and the using block disposes the
                    // inner presenter.
                    using (var presenter = new InternetOrderPresenter(new FrmInternetOrder()))
                    {
                        var internetOrder = _efIoBl.Load(e.Instance.ID_INTERNET_ORDER_GLOBAL);
                        presenter.ShowView(internetOrder);

                        View.RefreshData();
                    }
                }
            }
            catch (Exception ex)
            {
                View.ShowError(ex);
            }
        }

        /// <summary>
        /// Запрос на создание отложенного (интернет-)чека. Интернет-заказ переводится в статус PROC.
        /// </summary>
        /// <param name="sender">Источник.</param>
        /// <param name="e">Параметры запроса <see cref="EventArgs{INTERNET_ORDER}"/>.</param>
        private void View_CreateChequeRequest(object sender, EventArgs<INTERNET_ORDER> e)
        {
            // Orders outside NEW, SAVE and WAIT are ignored without any message; this check reads
            // the row from the view, while the rest works on a freshly loaded copy.
            if (ReadyForChequeStates.Contains(e.Instance.DOCUMENT_STATE))
            {
                try
                {
                    INTERNET_ORDER internetOrder = _efIoBl.Load(e.Instance.ID_INTERNET_ORDER_GLOBAL);

                    // Only a parent order may get a deferred cheque; a partial order stops here
                    // with an information message.
                    if (!InternetOrderValidation.IsOrderParent(internetOrder.ID_INTERNET_ORDER_GLOBAL,
                                                               internetOrder.ID_INTERNET_ORDER_PARENT_GLOBAL))
                    {
                        UtilsArm.ShowMessageInformationOK(
                            "Создание отложенного чека для частичного интернет-заказа невозможно.");
                        return;
                    }

                    List<INTERNET_ORDER_REQUEST_ITEM> requestItems =
                        _efIoBl.GetInternetOrderRequestItems(internetOrder.ID_INTERNET_ORDER_GLOBAL);

                    // AppendLine adds a line break even when a warning's SummaryMessage is empty,
                    // so three empty warnings give only whitespace, which IsNullOrWhiteSpace below
                    // treats as no warnings and skips the question.
                    var messageSb = new StringBuilder();

                    messageSb.AppendLine(
                        new InternetOrderPartValidationWarning(internetOrder.Items, requestItems).SummaryMessage);
                    messageSb.AppendLine(
                        new InternetOrderNotFetchedOrderFromSourceValidationWarning(internetOrder.Items,
                                                                                    EIncomeSource.OUTSIDE)
                            .SummaryMessage);
                    messageSb.AppendLine(new InternetOrderExistsAnotherGoodsValidationWarning(internetOrder.Items,
                                                                                              requestItems).SummaryMessage);

                    string message = messageSb.ToString();

                    if (!string.IsNullOrWhiteSpace(message))
                    {
                        // If any warning text exists the cashier must confirm; No returns with no
                        // state change.
                        DialogResult dr = UtilsArm.ShowMessageQuestionYesNo(string.Format(
                            "Внимание!\n{0}\nСоздать отложенный чек?", message));

                        if (dr == DialogResult.No)
                        {
                            return;
                        }
                    }

                    // Two checks must both pass, each with its own error: the state and hub
                    // validation, then that every item has a lot.
                    if (IsInternetOrderReadyForProcess(internetOrder))
                    {
                        if (IsInternetOrderItemReadyForProcess(internetOrder))
                        {
                            // After the stored state becomes PROC with the calculated discount,
                            // the row object is set to PROC as well so it matches before the
                            // refresh.
                            _efIoBl.SetDocState_PROC(e.Instance.ID_INTERNET_ORDER_GLOBAL, _efIoBl.CalcDiscount(internetOrder), string.Empty);
                            e.Instance.DOCUMENT_STATE = "PROC";
                            View.RefreshData();
                        }
                        else
                        {
                            View.ShowError(new Exception(
                                "Ошибка создания отложенного чека для интернет-заказа (в интернет-заказе есть позиции, по которым партия не определена"));
                        }
                    }
                    else
                    {
                        View.ShowError(
                            new Exception("Ошибка создания отложенного чека для интернет-заказа (ограничение статусами)"));
                    }
                }
                catch (Exception ex)
                {
                    View.ShowError(ex);
                }
            }
        }


        /// <summary>
        /// Public and static, so it needs no presenter instance; it passes the order and parent
        /// ids, document state, hub-item flag and hub invoice state to
        /// InternetOrderValidation.IsCanInternetOrderProc.
        /// </summary>
        public static bool IsInternetOrderReadyForProcess(INTERNET_ORDER internetOrder)
        {
            bool result = InternetOrderValidation.IsCanInternetOrderProc(internetOrder.ID_INTERNET_ORDER_GLOBAL,
                                                                         internetOrder.ID_INTERNET_ORDER_PARENT_GLOBAL,
                                                                         internetOrder.DOCUMENT_STATE,
                                                                         internetOrder.IS_HUB_ITEM_EXISTS,
                                                                         internetOrder.HUB_INVOICE_STATE);

            return result;
        }


        /// <summary>
        /// An order with no items is not ready, because Any() fails first; e.g. items with lots
        /// {L1, Guid.Empty} give false, and {L1, L2} give true.
        /// </summary>
        public static bool IsInternetOrderItemReadyForProcess(INTERNET_ORDER internetOrder)
        {
            // если хоть одина позиция НЕ имеет определенной партии, то нельзя переводить интернет-заказ в проведенный статус (PROC)
            // позиция не имеет партии, когда значением ID_LOT_GLOBAL является Guid.Empty
            bool result = internetOrder.Items.Any() && internetOrder.Items.All(i => i.ID_LOT_GLOBAL != Guid.Empty);

            return result;
        }



        /// <summary>
        /// Unlike IsInternetOrderItemReadyForProcess, an order where no item has an income source,
        /// including one with no items, counts as ready; otherwise every item needs a lot, e.g.
        /// lots {L1, L2} give true and {L1, Guid.Empty} false.
        /// </summary>
        public static bool IsInternetOrderItemReadyForProcessAuto(INTERNET_ORDER internetOrder)
        {
            // если ни у одной позиции не указан источник поступления, интернет-заказ готов
            bool hasIncomeSource = internetOrder.Items.Any(i => !string.IsNullOrWhiteSpace(i.INCOME_SOURCE));

            if (!hasIncomeSource)
            {
                return true;
            }
            // позиция не имеет партии, когда значением ID_LOT_GLOBAL является Guid.Empty
            bool hasItemWithoutLot = internetOrder.Items.Any(i => i.ID_LOT_GLOBAL == Guid.Empty);
            bool hasItemWithLot = internetOrder.Items.Any(i => i.ID_LOT_GLOBAL != Guid.Empty);

            return hasItemWithLot && !hasItemWithoutLot;
        }

        /// <summary>
        /// Проводит интернет-заказ и создает документы 15-4, если интернет-заказ содержит позиции из ROBOT, 15-9 - из OUTSIDE.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void View_ProcInvoiceFromHub(object sender, EventArgs<INTERNET_ORDER> e)
        {
            try
            {
                // The order is reloaded so the check below uses stored state rather than the row
                // passed in the event.
                INTERNET_ORDER internetOrder = _efIoBl.Load(e.Instance.ID_INTERNET_ORDER_GLOBAL);

                // When validation refuses, the message names both the hub invoice state and the
                // document state, and nothing is changed.
                if (!InternetOrderValidation.IsCanProcInvoiceFromHub(internetOrder.DOCUMENT_STATE,
                                                                    internetOrder.IS_HUB_ITEM_EXISTS,
                                                                    internetOrder.HUB_INVOICE_STATE))
                {
                    string message = string.Format (
                        "Проведение ПН в статусе '{0}' для ИЗ в статусе '{1}' невозможно.",
                        internetOrder.HUB_INVOICE_STATE, internetOrder.DOCUMENT_STATE);

                    UtilsArm.ShowMessageInformationOK(message);

                    return;
                }

                _efIoBl.ProcInvoiceFromHub(e.Instance.ID_INTERNET_ORDER_GLOBAL);

                // Only the hub invoice state of the row object is set to PROC; its document state
                // is left as it was.
                e.Instance.HUB_INVOICE_STATE = "PROC";

                View.RefreshData();
            }
            catch (Exception ex)
            {
                View.ShowError(ex);
            }
        }


        /// <summary>
        /// Запрос на перевод интернет-заказа в статус SAVE для повторной обработки ИЗ.
        /// </summary>
        /// <param name="sender">Источник.</param>
        /// <param name="e">Аргумент <see cref="EventArgs{INTERNET_ORDER}"/>.</param>
        private void View_RollbackDocStatusToSaveRequest(object sender, EventArgs<INTERNET_ORDER> e)
        {
            // Only deleted or cancelled orders can be returned to SAVE; any other state is ignored
            // silently, and the check reads the row from the view, not a reloaded copy.
            string[] states = { "DELETE", "CANCEL" };

            if (states.Contains(e.Instance.DOCUMENT_STATE))
            {
                try
                {
                    _efIoBl.SetDocState_SAVE(e.Instance.ID_INTERNET_ORDER_GLOBAL, string.Empty);

                    // The row object is updated to match the stored state.
                    e.Instance.DOCUMENT_STATE = "SAVE";

                    View.RefreshView();
                }
                catch (Exception ex)
                {
                    View.ShowError(ex);
                }
            }
        }


        /// <summary>
        /// Печать заявки на склад.
        /// </summary>
        /// <param name="sender">-</param>
        /// <param name="e">-</param>
        private void view_PrintInternetOrderRequest(object sender, EventArgs<INTERNET_ORDER> e)
        {
            try
            {
                // The report is built from the row object passed by the view, without reloading
                // it.
                var rpt = new ReportInternetOrder();
                rpt.ShowReport(e.Instance);
            }
            catch (Exception ex)
            {
                View.ShowError(ex);
            }
        }


        /// <summary>
        /// Разблокировать блокировки, заявки и удалить заблокированный товар для ИЗ.
        /// </summary>
        /// <param name="sender">-</param>
        /// <param name="e">-</param>
        private void view_InternetOrderReleaseLockToRequest(object sender, EventArgs<INTERNET_ORDER> e)
        {
            try
            {
                INTERNET_ORDER internetOrder = _efIoBl.Load(e.Instance.ID_INTERNET_ORDER_GLOBAL);
                // Release is allowed only for a parent order in one of these four states; this
                // list also contains NEW_AUTOLOCKED, which deferred cheque creation does not
                // accept.
                string[] internetOrderState = { "NEW", "NEW_AUTOLOCKED", "SAVE", "WAIT" };
                bool isAllowed = InternetOrderValidation.IsOrderParent(internetOrder.ID_INTERNET_ORDER_GLOBAL,
                                                                internetOrder.ID_INTERNET_ORDER_PARENT_GLOBAL)
                                 && internetOrderState.Contains(internetOrder.DOCUMENT_STATE);

                if (isAllowed)
                {
                    _efIoBl.InternetOrderReleaseLockToRequest(e.Instance.ID_INTERNET_ORDER_GLOBAL);

                    View.RefreshData();
                }
                else
                {
                    // A refusal names the current document state and changes nothing.
                    string message =
                        string.Format("Удаление заблокированного товара для ИЗ в статусе '{0}' невозможно.",
                                      internetOrder.DOCUMENT_STATE);

                    UtilsArm.ShowMessageInformationOK(message);
                }
            }
            catch (Exception ex)
            {
                View.ShowError(ex);
            }
        }

        /// <summary>
        /// Set only when a processed order is issued; ShowView reads it after the dialog closes.
        /// </summary>
        private CHEQUE _cheque;
    }
}

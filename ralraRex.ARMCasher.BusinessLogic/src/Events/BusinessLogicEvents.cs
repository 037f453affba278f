/*
 * Acts as one shared hub through which cashier-workstation code raises business events and
 * subscribers receive them. Each On... method forwards its argument to the matching event through
 * Raise. Raise first updates CurrentCheque from arguments that carry a cheque and clears it when a
 * cheque ends or is cancelled, so handlers read the already updated value. Methods that take only
 * the argument raise it with this as sender and return the same object, so the caller can read
 * what handlers wrote into it. Two methods also read or write the cheque operation journal, and
 * RaiseSaleEvents turns a finished cheque's payments into a fixed sequence of sale events.
 */
using System;
using System.Linq;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCommon;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// События бизнес-логики рабочего места кассира (одни на процесс): устройства и менеджеры
    /// вызывают On..., подписчики (окна, журнал, внешние системы) получают данные события.
    /// CurrentCheque — чек последнего события по чеку (после завершения или отмены чека — null).
    /// </summary>
    public class BusinessLogicEvents
    {
        /// <summary>
        /// Created once, when the type is first used. Raisers and subscribers must both go through
        /// Instance, because an object made with the implicit public constructor has its own
        /// handler lists and its own CurrentCheque.
        /// </summary>
        private static readonly BusinessLogicEvents _instance = new BusinessLogicEvents();

        public static BusinessLogicEvents Instance
        {
            get { return _instance; }
        }

        /// <summary>Текущий чек рабочего места.</summary>
        public CHEQUE CurrentCheque { get; set; }

        /// <summary>Начало добавления дисконтной карты.</summary>
        public event EventHandler<AddDiscountCardStartEvent> AddDiscountCardStart;

        /// <summary>
        /// Request-style raise: the sender is always this instance and the same argument object
        /// comes back, so the caller can read whatever subscribers set on it after all of them have
        /// run.
        /// </summary>
        public AddDiscountCardStartEvent OnAddDiscountCardStart(AddDiscountCardStartEvent e)
        {
            Raise(AddDiscountCardStart, this, e);
            return e;
        }

        /// <summary>Дисконтная карта добавлена.</summary>
        public event EventHandler<AddDiscountCardCompleteEvent> AddDiscountCardComplete;

        /// <summary>
        /// Same request-style pattern as OnAddDiscountCardStart; with no subscribers, the argument
        /// comes back exactly as the caller built it.
        /// </summary>
        public AddDiscountCardCompleteEvent OnAddDiscountCardComplete(AddDiscountCardCompleteEvent e)
        {
            Raise(AddDiscountCardComplete, this, e);
            return e;
        }

        /// <summary>Администратор открыл денежный ящик.</summary>
        public event EventHandler<AdminCashDrawerOpenEvent> AdminCashDrawerOpen;

        /// <summary>
        /// Notification-style raise: the caller's sender is passed through unchanged, and nothing
        /// is returned because the caller keeps its own reference to e.
        /// </summary>
        public void OnAdminCashDrawerOpen(object sender, AdminCashDrawerOpenEvent e)
        {
            Raise(AdminCashDrawerOpen, sender, e);
        }

        /// <summary>Администратор напечатал копию чека.</summary>
        public event EventHandler<AdminChequeCopyPrintEvent> AdminChequeCopyPrint;

        /// <summary>
        /// Administrator prints and reprints have their own events, separate from ChequeCopyPrint
        /// and ChequePrint, so the event alone tells an administrator action from a cashier one.
        /// </summary>
        public void OnAdminChequeCopyPrint(object sender, AdminChequeCopyPrintEvent e)
        {
            Raise(AdminChequeCopyPrint, sender, e);
        }

        /// <summary>Администратор напечатал чек.</summary>
        public event EventHandler<AdminChequePrintEvent> AdminChequePrint;

        public void OnAdminChequePrint(object sender, AdminChequePrintEvent e)
        {
            Raise(AdminChequePrint, sender, e);
        }

        /// <summary>Вход администратора.</summary>
        public event EventHandler<AdminLoginEvent> AdminLogin;

        /// <summary>
        /// As in every On... method that calls Raise, a handler exception stops the remaining
        /// handlers and propagates to the caller; by then CurrentCheque has already been updated.
        /// </summary>
        public void OnAdminLogin(object sender, AdminLoginEvent e)
        {
            Raise(AdminLogin, sender, e);
        }

        /// <summary>Выход администратора.</summary>
        public event EventHandler<AdminLogoutEvent> AdminLogout;

        public void OnAdminLogout(object sender, AdminLogoutEvent e)
        {
            Raise(AdminLogout, sender, e);
        }

        /// <summary>Начало расчёта скидок.</summary>
        public event EventHandler<ApplyDiscountStartEvent> ApplyDiscountStart;

        /// <summary>
        /// Request-style: the discount-start handlers all run before the caller continues, and any
        /// values they put into e are visible through the returned reference.
        /// </summary>
        public ApplyDiscountStartEvent OnApplyDiscountStart(ApplyDiscountStartEvent e)
        {
            Raise(ApplyDiscountStart, this, e);
            return e;
        }

        /// <summary>Скидки рассчитаны.</summary>
        public event EventHandler<ApplyDiscountCompleteEvent> ApplyDiscountComplete;

        public ApplyDiscountCompleteEvent OnApplyDiscountComplete(ApplyDiscountCompleteEvent e)
        {
            Raise(ApplyDiscountComplete, this, e);
            return e;
        }

        /// <summary>Касса перешла в автономный режим.</summary>
        public event EventHandler<AutonomousEvent> Autonomous;

        /// <summary>
        /// AutonomousEvent adds only a description, so whether Raise touches CurrentCheque here
        /// depends solely on what ArmBusinessEventArgs derives from.
        /// </summary>
        public void OnAutonomous(object sender, AutonomousEvent e)
        {
            Raise(Autonomous, sender, e);
        }

        /// <summary>Начало изъятия наличных администратором.</summary>
        public event EventHandler<BeginAdminCashWithdrawalEvent> BeginAdminCashWithdrawal;

        /// <summary>
        /// BeginAdminCashWithdrawalEvent is a ChequeBEvent, so if its Item is non-null, Raise makes
        /// it CurrentCheque before any handler runs; a null Item leaves the previous CurrentCheque
        /// in place.
        /// </summary>
        public void OnBeginAdminCashWithdrawal(object sender, BeginAdminCashWithdrawalEvent e)
        {
            Raise(BeginAdminCashWithdrawal, sender, e);
        }

        /// <summary>Изъятие наличных администратором завершено.</summary>
        public event EventHandler<EndAdminCashWithdrawalEvent> EndAdminCashWithdrawal;

        /// <summary>
        /// Unless EndAdminCashWithdrawalEvent derives from EndChequeEvent or ChequeCancelEvent,
        /// finishing the withdrawal does not clear CurrentCheque, because only those two argument
        /// types reset it in Raise.
        /// </summary>
        public void OnEndAdminCashWithdrawal(object sender, EndAdminCashWithdrawalEvent e)
        {
            Raise(EndAdminCashWithdrawal, sender, e);
        }

        /// <summary>Начало внесения наличных администратором.</summary>
        public event EventHandler<BeginAdminCashDepositEvent> BeginAdminCashDeposit;

        /// <summary>
        /// As with the withdrawal start, the deposit start is a ChequeBEvent and moves
        /// CurrentCheque to its Item when that is non-null.
        /// </summary>
        public void OnBeginAdminCashDeposit(object sender, BeginAdminCashDepositEvent e)
        {
            Raise(BeginAdminCashDeposit, sender, e);
        }

        /// <summary>Внесение наличных администратором завершено.</summary>
        public event EventHandler<EndAdminCashDepositEvent> EndAdminCashDeposit;

        public void OnEndAdminCashDeposit(object sender, EndAdminCashDepositEvent e)
        {
            Raise(EndAdminCashDeposit, sender, e);
        }

        /// <summary>Начало операции с чеком.</summary>
        public event EventHandler<BeginChequeTransactionEvent> BeginChequeTransaction;

        /// <summary>
        /// Начало операции с чеком: по журналу операций отмечает, выполнена ли она уже
        /// (e.IsOperationExists), и сообщает подписчикам.
        /// </summary>
        public void OnBeginChequeTransaction(object sender, BeginChequeTransactionEvent e)
        {
            // The journal lookup runs before Raise, so every handler already sees
            // IsOperationExists filled in, for example to skip repeating an operation already
            // recorded for this IdChequeGlobal and OperType. If the lookup throws, no handler is
            // called.
            e.IsOperationExists = ralraRex.ARMBusinessLogic.ChequeTransactionBl.IsOperationExists(e.IdChequeGlobal, e.OperType);
            Raise(BeginChequeTransaction, sender, e);
        }

        /// <summary>Операция с чеком выполнена.</summary>
        public event EventHandler<ChequeTransactionEvent> ChequeTransaction;

        /// <summary>Операция с чеком выполнена: записывается в журнал операций, подписчикам сообщается.</summary>
        public void OnChequeTransaction(object sender, ChequeTransactionEvent e)
        {
            // Saving comes first, so the operation is recorded even when a later handler throws;
            // if Save itself throws, the exception leaves this method and subscribers are never
            // told.
            ralraRex.ARMBusinessLogic.ChequeTransactionBl.Save(e);
            Raise(ChequeTransaction, sender, e);
        }

        /// <summary>Начат новый чек.</summary>
        public event EventHandler<BeginChequeEvent> BeginCheque;

        /// <summary>
        /// BeginChequeEvent is a ChequeBEvent, so when its Item is set, BeginCheque handlers
        /// already find the new cheque in CurrentCheque.
        /// </summary>
        public void OnBeginCheque(object sender, BeginChequeEvent e)
        {
            Raise(BeginCheque, sender, e);
        }

        /// <summary>Чек завершён.</summary>
        public event EventHandler<EndChequeEvent> EndCheque;

        /// <summary>
        /// Raise sets CurrentCheque to null before handlers run, even if the argument also carries
        /// a cheque, so EndCheque handlers must take the finished cheque from e rather than from
        /// CurrentCheque.
        /// </summary>
        public void OnEndCheque(object sender, EndChequeEvent e)
        {
            Raise(EndCheque, sender, e);
        }

        /// <summary>Начало оплаты через платёжный терминал.</summary>
        public event EventHandler<CardTerminalPrintStartEvent> CardTerminalPrintStart;

        /// <summary>
        /// Request-style raise for the card terminal; the caller waits for all handlers, since the
        /// delegates run synchronously on the calling thread.
        /// </summary>
        public CardTerminalPrintStartEvent OnCardTerminalPrintStart(CardTerminalPrintStartEvent e)
        {
            Raise(CardTerminalPrintStart, this, e);
            return e;
        }

        /// <summary>Оплата через платёжный терминал завершена.</summary>
        public event EventHandler<CardTerminalPrintCompleteEvent> CardTerminalPrintComplete;

        public CardTerminalPrintCompleteEvent OnCardTerminalPrintComplete(CardTerminalPrintCompleteEvent e)
        {
            Raise(CardTerminalPrintComplete, this, e);
            return e;
        }

        /// <summary>Открыт денежный ящик.</summary>
        public event EventHandler<CashDrawerOpenEvent> CashDrawerOpen;

        /// <summary>
        /// Regular, automatic and administrator drawer openings go to three separate events, so a
        /// subscriber that must see every opening has to attach to all three.
        /// </summary>
        public void OnCashDrawerOpen(object sender, CashDrawerOpenEvent e)
        {
            Raise(CashDrawerOpen, sender, e);
        }

        /// <summary>Денежный ящик открыт автоматически.</summary>
        public event EventHandler<CashDrawerAutoOpenEvent> CashDrawerAutoOpen;

        /// <summary>
        /// Raised separately from OnCashDrawerOpen; a subscriber attached only to CashDrawerOpen
        /// never sees automatic openings.
        /// </summary>
        public void OnCashDrawerAutoOpen(object sender, CashDrawerAutoOpenEvent e)
        {
            Raise(CashDrawerAutoOpen, sender, e);
        }

        /// <summary>Начало изъятия наличных.</summary>
        public event EventHandler<CashWithdrawalBeginEvent> CashWithdrawalBegin;

        public void OnCashWithdrawalBegin(object sender, CashWithdrawalBeginEvent e)
        {
            Raise(CashWithdrawalBegin, sender, e);
        }

        /// <summary>Изъятие наличных завершено.</summary>
        public event EventHandler<CashWithdrawalEndEvent> CashWithdrawalEnd;

        public void OnCashWithdrawalEnd(object sender, CashWithdrawalEndEvent e)
        {
            Raise(CashWithdrawalEnd, sender, e);
        }

        /// <summary>Начало внесения наличных.</summary>
        public event EventHandler<CashDepositBeginEvent> CashDepositBegin;

        /// <summary>
        /// Cashier cash deposit and withdrawal have begin and end events distinct from the
        /// administrator ones above; this class does not check that an end follows a begin.
        /// </summary>
        public void OnCashDepositBegin(object sender, CashDepositBeginEvent e)
        {
            Raise(CashDepositBegin, sender, e);
        }

        /// <summary>Внесение наличных завершено.</summary>
        public event EventHandler<CashDepositEndEvent> CashDepositEnd;

        public void OnCashDepositEnd(object sender, CashDepositEndEvent e)
        {
            Raise(CashDepositEnd, sender, e);
        }

        /// <summary>Вход кассира.</summary>
        public event EventHandler<CashierLoginEvent> CashierLogin;

        public void OnCashierLogin(object sender, CashierLoginEvent e)
        {
            Raise(CashierLogin, sender, e);
        }

        /// <summary>Выход кассира.</summary>
        public event EventHandler<CashierLogoutEvent> CashierLogout;

        public void OnCashierLogout(object sender, CashierLogoutEvent e)
        {
            Raise(CashierLogout, sender, e);
        }

        /// <summary>Вход налогового инспектора.</summary>
        public event EventHandler<TaxInspectorLoginEvent> TaxInspectorLogin;

        /// <summary>
        /// Tax inspector login passes through Raise like the cashier and administrator logins; its
        /// sender is whatever the caller supplies.
        /// </summary>
        public void OnTaxInspectorLogin(object sender, TaxInspectorLoginEvent e)
        {
            Raise(TaxInspectorLogin, sender, e);
        }

        /// <summary>Перезапуск кассы.</summary>
        public event EventHandler<CashRegisterRebootEvent> CashRegisterReboot;

        public void OnCashRegisterReboot(object sender, CashRegisterRebootEvent e)
        {
            Raise(CashRegisterReboot, sender, e);
        }

        /// <summary>Чек отменён.</summary>
        public event EventHandler<ChequeCancelEvent> ChequeCancel;

        /// <summary>
        /// Cancellation resets CurrentCheque to null before handlers run, the same as EndCheque; a
        /// handler can still assign it again through the public setter.
        /// </summary>
        public void OnChequeCancel(object sender, ChequeCancelEvent e)
        {
            Raise(ChequeCancel, sender, e);
        }

        /// <summary>Напечатана копия чека.</summary>
        public event EventHandler<ChequeCopyPrintEvent> ChequeCopyPrint;

        public void OnChequeCopyPrint(object sender, ChequeCopyPrintEvent e)
        {
            Raise(ChequeCopyPrint, sender, e);
        }

        /// <summary>Скидки чека отменены.</summary>
        public event EventHandler<ChequeDiscountClearEvent> ChequeDiscountClear;

        /// <summary>
        /// Clearing and applying cheque discounts are separate events, and this class keeps no
        /// running discount state, so subscribers that need totals must derive them from the
        /// arguments they receive.
        /// </summary>
        public void OnChequeDiscountClear(object sender, ChequeDiscountClearEvent e)
        {
            Raise(ChequeDiscountClear, sender, e);
        }

        /// <summary>Скидка применена к чеку.</summary>
        public event EventHandler<ChequeDiscountApplyEvent> ChequeDiscountApply;

        public void OnChequeDiscountApply(object sender, ChequeDiscountApplyEvent e)
        {
            Raise(ChequeDiscountApply, sender, e);
        }

        /// <summary>Чек передаётся на фискальную печать.</summary>
        public event EventHandler<ChequeFiscalPrintingEventArgs> ChequeFiscalPrinting;

        public void OnChequeFiscalPrinting(object sender, ChequeFiscalPrintingEventArgs e)
        {
            Raise(ChequeFiscalPrinting, sender, e);
        }

        /// <summary>Позиция добавлена в чек.</summary>
        public event EventHandler<ChequeItemAddEvent> ChequeItemAdd;

        /// <summary>
        /// Item add, delete and quantity change each pass through Raise; if their arguments are
        /// ChequeBEvents with a cheque, CurrentCheque follows the cheque being edited.
        /// </summary>
        public void OnChequeItemAdd(object sender, ChequeItemAddEvent e)
        {
            Raise(ChequeItemAdd, sender, e);
        }

        /// <summary>Позиция удалена из чека.</summary>
        public event EventHandler<ChequeItemDeleteEvent> ChequeItemDelete;

        public void OnChequeItemDelete(object sender, ChequeItemDeleteEvent e)
        {
            Raise(ChequeItemDelete, sender, e);
        }

        /// <summary>Изменено количество позиции.</summary>
        public event EventHandler<ChequeItemQtyChangeEvent> ChequeItemQtyChange;

        public void OnChequeItemQtyChange(object sender, ChequeItemQtyChangeEvent e)
        {
            Raise(ChequeItemQtyChange, sender, e);
        }

        /// <summary>Изменяется цена позиции.</summary>
        public event EventHandler<ChequeItemPriceChangeEvent> ChequeItemPriceChange;

        /// <summary>
        /// ChequeItemPriceChange and ChequeItemPriceChanged are separate events with separate
        /// argument types; subscribing to one does not deliver the other.
        /// </summary>
        public void OnChequeItemPriceChange(object sender, ChequeItemPriceChangeEvent e)
        {
            Raise(ChequeItemPriceChange, sender, e);
        }

        /// <summary>Цена позиции изменена.</summary>
        public event EventHandler<ChequeItemPriceChangedEvent> ChequeItemPriceChanged;

        public void OnChequeItemPriceChanged(object sender, ChequeItemPriceChangedEvent e)
        {
            Raise(ChequeItemPriceChanged, sender, e);
        }

        /// <summary>Скидка применена к позиции.</summary>
        public event EventHandler<ChequeItemDiscountApplyEvent> ChequeItemDiscountApply;

        public void OnChequeItemDiscountApply(object sender, ChequeItemDiscountApplyEvent e)
        {
            Raise(ChequeItemDiscountApply, sender, e);
        }

        /// <summary>Отказ от скидки на позицию.</summary>
        public event EventHandler<DenyItemDiscountChooseEvent> DenyItemDiscountChoose;

        public void OnDenyItemDiscountChoose(object sender, DenyItemDiscountChooseEvent e)
        {
            Raise(DenyItemDiscountChoose, sender, e);
        }

        /// <summary>Товар добавлен по коду.</summary>
        public event EventHandler<GoodsByArticleAddEvent> GoodsByArticleAdd;

        /// <summary>
        /// Goods added by code, typed barcode, scanner, list and price each raise their own event,
        /// so a handler that needs every addition must subscribe to all five.
        /// </summary>
        public void OnGoodsByArticleAdd(object sender, GoodsByArticleAddEvent e)
        {
            Raise(GoodsByArticleAdd, sender, e);
        }

        /// <summary>Товар добавлен по набранному штрихкоду.</summary>
        public event EventHandler<GoodsByBarcodeAddEvent> GoodsByBarcodeAdd;

        public void OnGoodsByBarcodeAdd(object sender, GoodsByBarcodeAddEvent e)
        {
            Raise(GoodsByBarcodeAdd, sender, e);
        }

        /// <summary>Товар добавлен сканером.</summary>
        public event EventHandler<GoodsByScannerAddEvent> GoodsByScannerAdd;

        public void OnGoodsByScannerAdd(object sender, GoodsByScannerAddEvent e)
        {
            Raise(GoodsByScannerAdd, sender, e);
        }

        /// <summary>Товар добавлен из списка.</summary>
        public event EventHandler<GoodsByListAddEvent> GoodsByListAdd;

        public void OnGoodsByListAdd(object sender, GoodsByListAddEvent e)
        {
            Raise(GoodsByListAdd, sender, e);
        }

        /// <summary>Товар добавлен по цене.</summary>
        public event EventHandler<GoodsByPriceAddEvent> GoodsByPriceAdd;

        public void OnGoodsByPriceAdd(object sender, GoodsByPriceAddEvent e)
        {
            Raise(GoodsByPriceAdd, sender, e);
        }

        /// <summary>Чек напечатан на ККМ.</summary>
        public event EventHandler<ChequePrintEvent> ChequePrint;

        public void OnChequePrint(object sender, ChequePrintEvent e)
        {
            Raise(ChequePrint, sender, e);
        }

        /// <summary>Чек готовится к печати.</summary>
        public event EventHandler<ChequePrintingEventArgs> ChequePrinting;

        /// <summary>
        /// Request-style, like OnChequePrintStart and OnChequePrintComplete below; each returns its
        /// own argument object, and the three are separate raises whose order is not enforced here.
        /// </summary>
        public ChequePrintingEventArgs OnChequePrinting(ChequePrintingEventArgs e)
        {
            Raise(ChequePrinting, this, e);
            return e;
        }

        /// <summary>Начало печати чека.</summary>
        public event EventHandler<ChequePrintStartEvent> ChequePrintStart;

        public ChequePrintStartEvent OnChequePrintStart(ChequePrintStartEvent e)
        {
            Raise(ChequePrintStart, this, e);
            return e;
        }

        /// <summary>Печать чека завершена.</summary>
        public event EventHandler<ChequePrintCompleteEvent> ChequePrintComplete;

        public ChequePrintCompleteEvent OnChequePrintComplete(ChequePrintCompleteEvent e)
        {
            Raise(ChequePrintComplete, this, e);
            return e;
        }

        /// <summary>Чек проведён.</summary>
        public event EventHandler<PrintChequeEvent> PrintCheque;

        public void OnPrintCheque(object sender, PrintChequeEvent e)
        {
            Raise(PrintCheque, sender, e);
        }

        /// <summary>Чек отложен.</summary>
        public event EventHandler<DepositedChequeSaveEvent> DepositedChequeCreate;

        public void OnDepositedChequeCreate(object sender, DepositedChequeSaveEvent e)
        {
            Raise(DepositedChequeCreate, sender, e);
        }

        /// <summary>Отложенный чек загружен.</summary>
        public event EventHandler<DepositedChequeLoadEvent> DepositedChequeLoad;

        public void OnDepositedChequeLoad(object sender, DepositedChequeLoadEvent e)
        {
            Raise(DepositedChequeLoad, sender, e);
        }

        /// <summary>Попытка продажи запрещённого товара.</summary>
        public event EventHandler<ForbiddenGoodsSaleEvent> ForbiddenGoodsSale;

        /// <summary>
        /// Raised for an attempt to sell forbidden goods; this method returns nothing, so any
        /// decision about the sale is left to the caller and to what it reads from e.
        /// </summary>
        public void OnForbiddenGoodsSale(object sender, ForbiddenGoodsSaleEvent e)
        {
            Raise(ForbiddenGoodsSale, sender, e);
        }

        /// <summary>Напечатан товарный чек.</summary>
        public event EventHandler<GoodsChequePrintEvent> GoodsChequePrint;

        public void OnGoodsChequePrint(object sender, GoodsChequePrintEvent e)
        {
            Raise(GoodsChequePrint, sender, e);
        }

        /// <summary>Позиция добавляется в чек.</summary>
        public event EventHandler<ItemAddStartEvent> ItemAddStart;

        /// <summary>
        /// When the argument is not a ChequeBEvent with an Item, Raise takes CurrentCheque from
        /// ItemAddStartEvent.CurrentCheque if that is non-null, so adding an item can set the
        /// workstation's current cheque.
        /// </summary>
        public ItemAddStartEvent OnItemAddStart(ItemAddStartEvent e)
        {
            Raise(ItemAddStart, this, e);
            return e;
        }

        /// <summary>Начало поиска товара.</summary>
        public event EventHandler<ItemSearchStartEvent> ItemSearchStart;

        /// <summary>
        /// Search start and complete are separate request-style raises; the caller owns their order
        /// and decides what to do with the fields handlers set on the returned objects.
        /// </summary>
        public ItemSearchStartEvent OnItemSearchStart(ItemSearchStartEvent e)
        {
            Raise(ItemSearchStart, this, e);
            return e;
        }

        /// <summary>Поиск товара завершён.</summary>
        public event EventHandler<ItemSearchCompleteEvent> ItemSearchComplete;

        public ItemSearchCompleteEvent OnItemSearchComplete(ItemSearchCompleteEvent e)
        {
            Raise(ItemSearchComplete, this, e);
            return e;
        }

        /// <summary>Начало поиска лотерейной карты.</summary>
        public event EventHandler<LotoSearchStartEvent> LotoSearchStart;

        public LotoSearchStartEvent OnLotoSearchStart(LotoSearchStartEvent e)
        {
            Raise(LotoSearchStart, this, e);
            return e;
        }

        /// <summary>Поиск лотерейной карты завершён.</summary>
        public event EventHandler<LotoSearchCompleteEvent> LotoSearchComplete;

        public LotoSearchCompleteEvent OnLotoSearchComplete(LotoSearchCompleteEvent e)
        {
            Raise(LotoSearchComplete, this, e);
            return e;
        }

        /// <summary>Начало открытия кассовой смены.</summary>
        public event EventHandler<OpenCashSessionStartEvent> OpenCashSessionStart;

        /// <summary>
        /// Opening a cash session is split into start and complete raises; both return their
        /// argument, so the caller can read handler results between the two steps.
        /// </summary>
        public OpenCashSessionStartEvent OnOpenCashSessionStart(OpenCashSessionStartEvent e)
        {
            Raise(OpenCashSessionStart, this, e);
            return e;
        }

        /// <summary>Кассовая смена открыта.</summary>
        public event EventHandler<OpenCashSessionCompleteEvent> OpenCashSessionComplete;

        public OpenCashSessionCompleteEvent OnOpenCashSessionComplete(OpenCashSessionCompleteEvent e)
        {
            Raise(OpenCashSessionComplete, this, e);
            return e;
        }

        /// <summary>Начат чек возврата.</summary>
        public event EventHandler<RedemptionCheckBeginEvent> RedemptionChequeBegin;

        /// <summary>
        /// Return cheques have their own begin and end events. Raise clears CurrentCheque only for
        /// EndChequeEvent and ChequeCancelEvent, so ending a return cheque clears it only if
        /// RedemptionCheckEndEvent derives from one of them.
        /// </summary>
        public void OnRedemptionChequeBegin(object sender, RedemptionCheckBeginEvent e)
        {
            Raise(RedemptionChequeBegin, sender, e);
        }

        /// <summary>Чек возврата завершён.</summary>
        public event EventHandler<RedemptionCheckEndEvent> RedemptionChequeEnd;

        public void OnRedemptionChequeEnd(object sender, RedemptionCheckEndEvent e)
        {
            Raise(RedemptionChequeEnd, sender, e);
        }

        /// <summary>Выдана сдача.</summary>
        public event EventHandler<RentingEvent> Renting;

        /// <summary>
        /// RaiseSaleEvents calls this last, after all payment events, when the cheque's ChangeSum
        /// is non-zero.
        /// </summary>
        public void OnRenting(object sender, RentingEvent e)
        {
            Raise(Renting, sender, e);
        }

        /// <summary>Подытог: наличные.</summary>
        public event EventHandler<CashSubTotalEvent> CashSubTotal;

        /// <summary>
        /// Called from RaiseSaleEvents with sender this, immediately before OnCashSale for the same
        /// cheque.
        /// </summary>
        public void OnCashSubTotal(object sender, CashSubTotalEvent e)
        {
            Raise(CashSubTotal, sender, e);
        }

        /// <summary>Подытог: безналичная оплата.</summary>
        public event EventHandler<CashLessSubTotalEvent> CashLessSubTotal;

        /// <summary>
        /// Called from RaiseSaleEvents immediately before OnCashLessSale, and only when the
        /// cashless total is non-zero.
        /// </summary>
        public void OnCashLessSubTotal(object sender, CashLessSubTotalEvent e)
        {
            Raise(CashLessSubTotal, sender, e);
        }

        /// <summary>Продажа за наличные.</summary>
        public event EventHandler<CashSaleEvent> CashSale;

        /// <summary>
        /// RaiseSaleEvents passes the cheque's SUM_CASH as the amount; other callers supply their
        /// own sender.
        /// </summary>
        public void OnCashSale(object sender, CashSaleEvent e)
        {
            Raise(CashSale, sender, e);
        }

        /// <summary>Безналичная продажа.</summary>
        public event EventHandler<CashLessSaleEvent> CashLessSale;

        /// <summary>
        /// RaiseSaleEvents passes the sum of all non-cash payment rows as the amount.
        /// </summary>
        public void OnCashLessSale(object sender, CashLessSaleEvent e)
        {
            Raise(CashLessSale, sender, e);
        }

        /// <summary>Продажа по банковской карте.</summary>
        public event EventHandler<CreditCardSaleEvent> CreditCardSale;

        /// <summary>
        /// RaiseSaleEvents calls this once for each card payment with a non-zero sum, passing its
        /// amount, payment type name and card number.
        /// </summary>
        public void OnCreditCardSale(object sender, CreditCardSaleEvent e)
        {
            Raise(CreditCardSale, sender, e);
        }

        /// <summary>Продажа по внутренней карте.</summary>
        public event EventHandler<InternalCreditCardSaleEvent> InternalCreditCardSale;

        /// <summary>
        /// RaiseSaleEvents raises neither internal-card nor discount-card sales; there, only
        /// payments of PaymentType.Card get per-payment events.
        /// </summary>
        public void OnInternalCreditCardSale(object sender, InternalCreditCardSaleEvent e)
        {
            Raise(InternalCreditCardSale, sender, e);
        }

        /// <summary>Продажа по дисконтной карте.</summary>
        public event EventHandler<DiscountCardSaleEvent> DiscountCardSale;

        public void OnDiscountCardSale(object sender, DiscountCardSaleEvent e)
        {
            Raise(DiscountCardSale, sender, e);
        }

        /// <summary>Проверка связи с сервером.</summary>
        public event EventHandler<ServerCheckEvent> ServerCheck;

        /// <summary>
        /// Server check, offline and online are three independent events, and this class keeps no
        /// connection state of its own, so a subscriber that needs the current status must track it
        /// from these notifications.
        /// </summary>
        public void OnServerCheck(object sender, ServerCheckEvent e)
        {
            Raise(ServerCheck, sender, e);
        }

        /// <summary>Сервер недоступен.</summary>
        public event EventHandler<ServerOfflineEvent> ServerOffline;

        public void OnServerOffline(object sender, ServerOfflineEvent e)
        {
            Raise(ServerOffline, sender, e);
        }

        /// <summary>Сервер доступен.</summary>
        public event EventHandler<ServerOnlineEvent> ServerOnline;

        public void OnServerOnline(object sender, ServerOnlineEvent e)
        {
            Raise(ServerOnline, sender, e);
        }

        /// <summary>Начало проведения чека (Shift+F11).</summary>
        public event EventHandler<ShiftF11StartEvent> ShiftF11Start;

        /// <summary>
        /// Request-style raise around proceeding the cheque by Shift+F11; start and complete are
        /// not linked here, so the caller must raise both.
        /// </summary>
        public ShiftF11StartEvent OnShiftF11Start(ShiftF11StartEvent e)
        {
            Raise(ShiftF11Start, this, e);
            return e;
        }

        /// <summary>Чек проведён (Shift+F11).</summary>
        public event EventHandler<ShiftF11CompleteEvent> ShiftF11Complete;

        public ShiftF11CompleteEvent OnShiftF11Complete(ShiftF11CompleteEvent e)
        {
            Raise(ShiftF11Complete, this, e);
            return e;
        }

        /// <summary>Синхронизация завершена.</summary>
        public event EventHandler<SynchronizationCompleteEvent> SynchronizationComplete;

        public void OnSynchronizationComplete(object sender, SynchronizationCompleteEvent e)
        {
            Raise(SynchronizationComplete, sender, e);
        }

        /// <summary>Напечатан X-отчёт.</summary>
        public event EventHandler<XReportPrintEvent> XReportPrint;

        /// <summary>
        /// X, Y and Z report prints are three separate events; nothing here links them or orders
        /// them.
        /// </summary>
        public void OnXReportPrint(object sender, XReportPrintEvent e)
        {
            Raise(XReportPrint, sender, e);
        }

        /// <summary>Напечатан отчёт по секциям.</summary>
        public event EventHandler<YReportPrintEvent> YReportPrint;

        public void OnYReportPrint(object sender, YReportPrintEvent e)
        {
            Raise(YReportPrint, sender, e);
        }

        /// <summary>Напечатан Z-отчёт.</summary>
        public event EventHandler<ZReportPrintEvent> ZReportPrint;

        public void OnZReportPrint(object sender, ZReportPrintEvent e)
        {
            Raise(ZReportPrint, sender, e);
        }

        /// <summary>Изменение количества партии требует проверки права (подписчик выставляет Check).</summary>
        public event EventHandler<RequestCheckPermissionLotQuantityEventArgs> RequestCheckChangeLotQuantity;

        public void OnRequestChangeLotQuantity(object sender, RequestCheckPermissionLotQuantityEventArgs e)
        {
            // Raised without Raise, so CurrentCheque is left alone. The delegate is copied to a
            // local first, so an unsubscribe on another thread between the null check and the call
            // cannot leave a null to invoke. With no subscriber, e is untouched, and the caller
            // sees whatever Check held before.
            EventHandler<RequestCheckPermissionLotQuantityEventArgs> handler = RequestCheckChangeLotQuantity;
            if (handler != null)
                handler(sender, e);
        }

        /// <summary>Робот-склад выдал товар по заказу.</summary>
        public event EventHandler<RobotPickCompleteEventArgs> RobotPickComplete;

        public void OnRobotPickComplete(object sender, RobotPickCompleteEventArgs e)
        {
            // Same local-copy pattern as OnRequestChangeLotQuantity; the robot pick result
            // bypasses CurrentCheque tracking.
            EventHandler<RobotPickCompleteEventArgs> handler = RobotPickComplete;
            if (handler != null)
                handler(sender, e);
        }

        /// <summary>Сообщения программ лояльности кассиру.</summary>
        public event EventHandler<ShowLoyaltyMessageEventArgs> ShowLoyaltyMessage;

        public void OnShowLoyaltyMessage(object sender, ShowLoyaltyMessageEventArgs e)
        {
            // Loyalty messages also bypass Raise, so showing them never changes CurrentCheque.
            EventHandler<ShowLoyaltyMessageEventArgs> handler = ShowLoyaltyMessage;
            if (handler != null)
                handler(sender, e);
        }

        /// <summary>Аптека подключена к сервису СимеВан (его данные о товаре доступны).</summary>
        public event EventHandler SymevanExistsEvent;

        public void OnSymevanExists(object sender, EventArgs e)
        {
            // RaisePlain serves the non-generic events and replaces a null e with EventArgs.Empty,
            // so SymevanExistsEvent handlers always receive a non-null argument.
            RaisePlain(SymevanExistsEvent, sender, e);
        }

        /// <summary>Начало синхронизации с сервером.</summary>
        public event EventHandler SynchronizationStart;

        public void OnSynchronizationStart(object sender, EventArgs e)
        {
            // Synchronization start uses plain EventArgs, while its completion,
            // OnSynchronizationComplete, carries a typed argument and passes through Raise.
            RaisePlain(SynchronizationStart, sender, e);
        }

        /// <summary>Связь с сервером восстановлена, данные синхронизированы.</summary>
        public event EventHandler SyncAfterSetOnline;

        public void OnSyncAfterSetOnline(object sender, EventArgs e)
        {
            RaisePlain(SyncAfterSetOnline, sender, e);
        }

        /// <summary>Изменился бонусный счёт текущего пользователя.</summary>
        public event EventHandler UpdatePurseBonusEvent;

        public void OnUpdatePurseBonusEvent(object sender, EventArgs e)
        {
            RaisePlain(UpdatePurseBonusEvent, sender, e);
        }

        /// <summary>Получен (или убран) QR-код оплаты для показа покупателю.</summary>
        public event EventHandler<QRCodeEventArgs> PaymentQRCodeUpdated;

        public void OnPaymentQRCodeUpdated(QRCodeEventArgs e)
        {
            // The sender is always this instance, unlike the other plain notifications that take
            // the sender from the caller; like them, it skips Raise and CurrentCheque.
            EventHandler<QRCodeEventArgs> handler = PaymentQRCodeUpdated;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// События продажи по оплатам проведённого чека: подытоги и продажа за наличные и
        /// безналичная, продажа по каждой оплате картой.
        /// </summary>
        public void RaiseSaleEvents(CHEQUE cheque)
        {
            // A null cheque raises nothing, not even the change event.
            if (cheque == null)
                return;
            // The cash amount comes from the cheque's SUM_CASH field, not from its payment rows,
            // while the cashless amount below is summed from the rows.
            decimal cash = cheque.SUM_CASH;
            // Every payment whose type is not Cash counts as cashless, cards included; with
            // payments Cash 300, Card 500 and another type 200, cashLess is 700.
            decimal cashLess = cheque.CHEQUE_PAYMENTS.Where(p => p.SEPARATE_TYPE_ENUM != PaymentType.Cash).Sum(p => p.SUMM);
            // The test is against zero, not greater than zero, so a negative amount still raises
            // the subtotal and sale pair; the subtotal always comes before its sale.
            if (cash != 0)
            {
                OnCashSubTotal(this, new CashSubTotalEvent(cheque));
                OnCashSale(this, new CashSaleEvent(cheque, cash));
            }
            // Cashless events follow the cash ones; in the example above, CashLessSale gets 700,
            // which already includes the 500 that is also reported below as a card sale.
            if (cashLess != 0)
            {
                OnCashLessSubTotal(this, new CashLessSubTotalEvent(cheque));
                OnCashLessSale(this, new CashLessSaleEvent(cheque, cashLess));
            }
            // Each card payment with a non-zero sum gives its own CreditCardSale, in the order
            // CHEQUE_PAYMENTS enumerates them; two card rows of 500 and 0 produce one event of
            // 500.
            foreach (CHEQUE_PAYMENT payment in cheque.CHEQUE_PAYMENTS.Where(p => p.SEPARATE_TYPE_ENUM == PaymentType.Card && p.SUMM != 0))
                OnCreditCardSale(this, new CreditCardSaleEvent(cheque, payment.SUMM, payment.PAYMENT_TYPE_NAME, payment.CARD_NUMBER));
            // Change is reported last, after every payment event, whenever ChangeSum differs from
            // zero.
            if (cheque.ChangeSum != 0)
                OnRenting(this, new RentingEvent(cheque));
        }

        /// <summary>
        /// Updates CurrentCheque before calling handlers, so they already see the new value; the
        /// update happens even when nobody is subscribed.
        /// </summary>
        private void Raise<T>(EventHandler<T> handler, object sender, T e) where T : EventArgs
        {
            // A ChequeBEvent with a non-null Item wins; a null Item falls through to the
            // ItemAddStartEvent check, which otherwise leaves CurrentCheque unchanged.
            ChequeBEvent chequeEvent = e as ChequeBEvent;
            if (chequeEvent != null && chequeEvent.Item != null)
                CurrentCheque = chequeEvent.Item;
            else
            {
                // Reached only when the first branch did not assign, so an argument of both types
                // takes its cheque from Item.
                ItemAddStartEvent itemEvent = e as ItemAddStartEvent;
                if (itemEvent != null && itemEvent.CurrentCheque != null)
                    CurrentCheque = itemEvent.CurrentCheque;
            }
            // Checked after the assignments, so ending or cancelling always leaves CurrentCheque
            // null; if an EndChequeEvent is also a ChequeBEvent carrying cheque A, A is assigned
            // and then cleared here.
            if (e is EndChequeEvent || e is ChequeCancelEvent)
                CurrentCheque = null;

            // The handler is a parameter holding the delegate read at the call site, so the null
            // check and the call use the same value; a throwing handler stops the rest and the
            // exception propagates.
            if (handler != null)
                handler(sender, e);
        }

        /// <summary>
        /// Static and without CurrentCheque logic; only the non-generic EventHandler events call
        /// it.
        /// </summary>
        private static void RaisePlain(EventHandler handler, object sender, EventArgs e)
        {
            if (handler != null)
                handler(sender, e ?? EventArgs.Empty);
        }
    }
}

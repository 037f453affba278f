/*
 * Defines the argument objects that the cashier view passes with its events, plus one report
 * helper. Most carry values fixed at construction behind private setters. Some also expose public
 * setters that a handler fills in to pass a result back to the raiser, such as HasDeleted,
 * IsErased, AddedChequeItem or Result. ReportInternetOrder is different: it loads an external
 * report by name, points it at a local report file and shows a form for one internet order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.Dictionary.BusinessObjects;
using Loyalty = ralraRex.Loyalty;
using ralraRex.Dictionary.BusinessObjects.CategoricalGroups;
using ralraRex.InternetOrder.BusinessObjects;
using System.Windows.Forms;
using ralraRex.ARMCasherNew.Controls;
using ralraRex.StockRobot;

namespace ralraRex.ARMCasherNew.View
{
    /// <summary>
    /// Carries no input; Items starts null until a handler sets it.
    /// </summary>
    public class GetChequeItemListEventArgs : EventArgs
    {
        public List<CHEQUE_ITEM> Items { get; set; }
    }

    /// <summary>
    /// The current cheque item stays fixed, while the stock detail that replaces it is set at
    /// construction and can still be changed by a handler.
    /// </summary>
    public class ChequeItemReplacementEventArgs : EventArgs
    {
        public STOCK_DETAIL ItemToReplace { get; set; }
        public CHEQUE_ITEM CurrentChequeItem { get; private set; }

        public ChequeItemReplacementEventArgs(CHEQUE_ITEM currentChequeItem, STOCK_DETAIL newStockDetailItem)
        {
            CurrentChequeItem = currentChequeItem;
            ItemToReplace = newStockDetailItem;
        }
    }

    /// <summary>
    /// Request to remove a cheque item from SourceList. AskQuestion defaults to true, and
    /// HasDeleted starts false until a handler sets the outcome.
    /// </summary>
    public class DeleteChequeItemRequestEventArgs : ChequeItemEventArgs
    {
        public IList SourceList { get; private set; }
        public bool HasDeleted { get; set; }
        public bool AskQuestion { get; set; }
        public DeleteChequeItemRequestEventArgs(CHEQUE_ITEM chequeItem, IList sourceList, bool askQuestion = true)
            : base(chequeItem)
        {
            SourceList = sourceList;
            AskQuestion = askQuestion;
        }
    }

    public class DigitalChequeEventArgs : EventArgs
    {
        public bool F4Pressed { get; set; }

        public DigitalChequeEventArgs(bool f4Pressed)
        {
            F4Pressed = f4Pressed;
        }
    }

    /// <summary>
    /// NeedToAsk is fixed at construction, while IsErased starts false and carries the handler's
    /// answer back.
    /// </summary>
    public class EraseChequeRequestEventArgs : EventArgs
    {
        public bool NeedToAsk { get; private set; }
        public bool IsErased { get; set; }

        public EraseChequeRequestEventArgs(bool needToAsk)
        {
            NeedToAsk = needToAsk;
        }
    }

    /// <summary>
    /// Generic wrapper for events whose only payload is one value, set once in the constructor.
    /// </summary>
    public class EventArgs<T> : EventArgs
    {
        public T Instance { get; private set; }
        public EventArgs(T instance)
        {
            Instance = instance;
        }
    }

    public class FaultyChequeListRequestEventArgs : EventArgs
    {
        public bool ShowConfirm { get; private set; }

        public string Message { get; private set; }

        /// <summary>
        /// Leaves ShowConfirm false and Message null.
        /// </summary>
        public FaultyChequeListRequestEventArgs()
        {
        }

        public FaultyChequeListRequestEventArgs(bool showConfirm, string message)
        {
            ShowConfirm = showConfirm;
            Message = message;
        }
    }

    /// <summary>
    /// All five values are fixed at construction, so each change of date range, flags or filter
    /// text needs a new instance.
    /// </summary>
    public class InternetOrdersFilterChangedEventArgs : EventArgs
    {
        public DateTime DateFrom { get; private set; }
        public DateTime DateTo { get; private set; }
        public bool IsShowAll { get; private set; }
        public bool isShowDelivery { get; private set; }
        public string Filter { get; private set; }

        public InternetOrdersFilterChangedEventArgs(DateTime dateFrom, DateTime dateTo, bool showAll, bool showDelivery, string filter)
        {
            DateFrom = dateFrom;
            DateTo = dateTo;
            IsShowAll = showAll;
            isShowDelivery = showDelivery;
            Filter = filter;
        }
    }

    /// <summary>
    /// Carries no data; the type alone identifies the event.
    /// </summary>
    public class InitializeFormEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Lot search request. The values that describe the request are read-only after construction.
    /// Text and the remaining properties, from AddedChequeItem to IsKizGoodsGroup, stay publicly
    /// settable so handlers can change or fill them.
    /// </summary>
    public class LotSearchingEventArgs : EventArgs
    {
        public CHEQUE_ITEM CurrentChequeItem { get; private set; }
        public string Text { get; set; }
        public bool IsClassicView { get; private set; }
        public bool IsDiscountCard { get; private set; }
        public int Position { get; private set; }
        public bool SetFocusOnAnalog { get; private set; }
        public bool IsKeyboardScannerInput { get; private set; }
        public bool IsOrdinarySearch { get; private set; }

        public CHEQUE_ITEM AddedChequeItem { get; set; }
        public STOCK_DETAIL SelectedStockDetail { get; set; }
        public FilterLot FilterLot { get; set; }

        public string Base64 { get; set; }
        public byte[] Bytes { get; set; }

        public ralraRex.ARMCasherNew.Controls.FlyoutPanelOperation Operation { get; set; }

        public bool IsKizGoodsGroup { get; set; }

        /// <summary>
        /// Optional arguments default to null and FlyoutPanelOperation.None. AddedChequeItem,
        /// SelectedStockDetail and IsKizGoodsGroup are not set here and start at their defaults.
        /// </summary>
        public LotSearchingEventArgs(CHEQUE_ITEM currentChequeItem, string text, bool isClassicView, bool isDiscountCard,
            int position, bool setFocusOnAnalog, bool isKeyboardScannerInput, bool isOrdinarySearch,
            FilterLot filterLot = null, string base64 = null, byte[] bytes = null, FlyoutPanelOperation operation = FlyoutPanelOperation.None)
        {
            CurrentChequeItem = currentChequeItem;
            Text = text;
            IsClassicView = isClassicView;
            IsDiscountCard = isDiscountCard;
            Position = position;
            SetFocusOnAnalog = setFocusOnAnalog;
            IsKeyboardScannerInput = isKeyboardScannerInput;
            IsOrdinarySearch = isOrdinarySearch;
            FilterLot = filterLot;
            Base64 = base64;
            Bytes = bytes;
            Operation = operation;
        }
    }

    public class LotSearchingApEventArgs : LotSearchingEventArgs
    {
        public bool IsExtSearch { get; private set; }
        public bool RecipeExistance { get; private set; }
        public bool IsLs { get; private set; }
        public bool IsPf { get; private set; }
        public bool ShowEmpty { get; private set; }

        /// <summary>
        /// Copies the base values from an existing args object but takes isOrdinarySearch from its
        /// own parameter instead of args.IsOrdinarySearch. FilterLot, Base64, Bytes and the
        /// settable result properties are not copied and start empty.
        /// </summary>
        public LotSearchingApEventArgs(LotSearchingEventArgs args, bool isExtSearch, bool recipeExistance, bool isLs,
            bool isPf, bool isOrdinarySearch, bool showEmpty) : base(args.CurrentChequeItem, args.Text, args.IsClassicView, args.IsDiscountCard,
            args.Position, args.SetFocusOnAnalog, args.IsKeyboardScannerInput, isOrdinarySearch, operation: args.Operation)
        {
            IsExtSearch = isExtSearch;
            RecipeExistance = recipeExistance;
            IsLs = isLs;
            IsPf = isPf;
            ShowEmpty = showEmpty;
        }
    }

    public class LotSearchingGoodsDayEventArgs : LotSearchingEventArgs
    {
        public long? IdGoods { get; set; }

        public IEnumerable<STOCK_DETAIL> StockDetailList { get; set; }

        /// <summary>
        /// Always passes true as isOrdinarySearch to the base. StockDetailList starts null.
        /// </summary>
        public LotSearchingGoodsDayEventArgs(CHEQUE_ITEM currentChequeItem, string text, bool isClassicView, bool isDiscountCard,
            int position, bool setFocusOnAnalog, bool isKeyboardScannerInput, long? idGoods, FlyoutPanelOperation operation = FlyoutPanelOperation.None)
            : base(currentChequeItem, text, isClassicView, isDiscountCard, position, setFocusOnAnalog, isKeyboardScannerInput, true, operation: operation)
        {
            IdGoods = idGoods;
        }
    }

    public class PrintChequeRequestEventArgs : EventArgs
    {
        /// <summary>
        /// Only the first two flags are required; the other two default to false. Of the four, only
        /// IsAcquiring can be changed after construction.
        /// </summary>
        public PrintChequeRequestEventArgs(bool askPrintCheque, bool isDepositCheque, bool isAcquiring = false, bool isRoundingDiscountApply = false )
        {
            AskPrintCheque = askPrintCheque;
            IsDepositCheque = isDepositCheque;
            IsAcquiring = isAcquiring;
            IsRoundingDiscountApply = isRoundingDiscountApply;
        }

        public bool AskPrintCheque { get; private set; }
        public bool IsDepositCheque { get; private set; }

        public bool IsAcquiring { get; set; }

        public bool IsRoundingDiscountApply { get; private set; }
    }

    public class PromotionChequeItemSelectedEventArgs : EventArgs
    {
        public Promotion Promotion { get; set; }

        public PromotionChequeItemSelectedEventArgs(Promotion promotion)
        {
            Promotion = promotion;
        }
    }

    /// <summary>
    /// Result starts null; a handler sets it to a dialog result paired with a Message and Keys
    /// value.
    /// </summary>
    public class RecipeRequestEventArgs : EventArgs
    {
        public Tuple<DialogResult, Tuple<Message, Keys>> Result { get; set; }
    }

    public class RefreshMainViewEventArgs : EventArgs
    {
        public ChequeQueueInfo ChequeQueueInfo { get; private set; }
        public CATEGORICAL_GROUP_LINK CategoricalGroupLink { get; private set; }
        public IEnumerable<KeyValuePair<Loyalty.ILoyaltyProgram, decimal>> LoyaltyProgInfos { get; private set; }

        public RefreshMainViewEventArgs(ChequeQueueInfo chequeQueueInfo, List<KeyValuePair<Loyalty.ILoyaltyProgram, decimal>> loyaltyProgs
            , CATEGORICAL_GROUP_LINK categoricalGroupLink)
        {
            ChequeQueueInfo = chequeQueueInfo;
            CategoricalGroupLink = categoricalGroupLink;
            LoyaltyProgInfos = loyaltyProgs;
        }

        /// <summary>
        /// Short form with an empty loyalty program list and no categorical group link, so
        /// LoyaltyProgInfos is not null through this constructor.
        /// </summary>
        public RefreshMainViewEventArgs(ChequeQueueInfo chequeQueueInfo)
            : this(chequeQueueInfo, new List<KeyValuePair<Loyalty.ILoyaltyProgram, decimal>>(), null) {}
    }

    /// <summary>
    /// Uses the ServerConnectionString inherited from MultiServerBL both to load the external
    /// report and to execute it.
    /// </summary>
    public class ReportInternetOrder : ralraRex.CommonEx.MultiServerBL
    {
        private const string reportFileName = "OptikaReport.rdlc";

        public void ShowReport(INTERNET_ORDER internetOrder)
        {
            var bl = new ralraRex.MetaData.MetaExternReport_BL(ServerConnectionString);
            try
            {
                var extReport = bl.Load("FCSBillCollectionOrder.FCSBillCollectionOrder");
                // The loaded report is used only if it also implements IDocumentPrintForm.
                // Otherwise the method returns without showing anything.
                var reportForm = extReport as ralraRex.MetaData.Core.IDocumentPrintForm;

                if (reportForm != null)
                {
                    // The report file is resolved under the application directory at
                    // Reports/InternetOrders and handed to Execute before the form is built.
                    var path = Interfaces.Utils.AppDir(System.IO.Path.Combine("Reports", "InternetOrders", reportFileName));
                    extReport.Execute(ServerConnectionString, path);

                    // The form is bound to the order through its global ID and shown non-modally,
                    // so the method returns while the form stays open.
                    var frm = reportForm.GetReportForm(new ralraRex.MetaData.Client.DataRowItem() { Guid = internetOrder.ID_INTERNET_ORDER_GLOBAL });
                    frm.Show();
                }
            }
            catch (Exception ex)
            {
                // Any failure from Load, Execute or building the form is rethrown as
                // ReportException carrying only the original message.
                throw new ralraRex.Common.Exceptions.ReportException(ex.Message);
            }
        }
    }

    public class ShowDiscountCardsRequestEventArgs : EventArgs
    {
        public string Mask { get; private set; }

        public ShowDiscountCardsRequestEventArgs(string mask)
        {
            Mask = mask;
        }
    }

    public class ShowInternetOrdersRequestEvent : EventArgs
    {
        public InternetOrderSearchInfo SearchInfo { get; private set; }

        public ShowInternetOrdersRequestEvent(InternetOrderSearchInfo searchInfo)
        {
            SearchInfo = searchInfo;
        }
    }

    public class ShowLotoRequestEventArgs : EventArgs
    {
        public CHEQUE_ITEM ChequeItem { get; private set; }
        public bool IsChequePrinting { get; private set; }
        public bool IsClassicView { get; private set; }

        public ShowLotoRequestEventArgs(CHEQUE_ITEM cheuqeItem, bool isClassicView, bool isChequePrinting)
        {
            ChequeItem = cheuqeItem;
            IsClassicView = isClassicView;
            IsChequePrinting = isChequePrinting;
        }
    }

    /// <summary>
    /// The loyalty type is kept in a private field with a getter only, so it cannot change after
    /// construction.
    /// </summary>
    public class ShowLoyalityEventArgs : EventArgs
    {
        private Loyalty.LoyaltyType _loyaltyType;

        public Loyalty.LoyaltyType LoyaltyType
        {
            get
            {
                return _loyaltyType;
            }
        }

        public ShowLoyalityEventArgs(Loyalty.LoyaltyType loyaltyType)
        {
            _loyaltyType = loyaltyType;
        }
    }

    public class TextFilterEventArgs : EventArgs
    {
        public string Text { get; private set; }
        public TextFilterEventArgs(string text)
        {
            Text = text;
        }
    }

    public class UncheckIsKizFlagEvent : EventArgs
    {
        public CHEQUE_ITEM ChequeItem { get; private set; }
        public UncheckIsKizFlagEvent(CHEQUE_ITEM chequeItem)
        {
            ChequeItem = chequeItem;
        }
    }
}

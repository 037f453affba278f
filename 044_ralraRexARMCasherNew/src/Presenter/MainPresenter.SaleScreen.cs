namespace ralraRex.ARMCasherNew.Presenter
{
    #region Using directives
    using System;
    using System.Linq;
    using System.Windows.Forms;

    using ralraRex.ARMBusinessLogic;
    using ralraRex.ARMCasher.BusinessLogic;
    using ralraRex.ARMCasher.BusinessObjects;
    using ralraRex.ARMCasher.Drivers.CustomerDisplay;
    using ralraRex.ARMCasher.LSPoint.Worker;
    using ralraRex.ARMCasherNew.Forms;
    using ralraRex.ARMCasherNew.Forms.AP;
    using ralraRex.ARMCasherNew.View;
    using ralraRex.ARMCommon.Config;
    using ralraRex.ARMCommon.Log;
    using ralraRex.ARMPinpad;
    using ralraRex.ARMUtils;
    #endregion

    /// <summary>
    /// Sales screen presenter: the customer display and the second screen, today's marketing
    /// actions as buttons, cash received (F11), the goods description (Ctrl+Space shows it,
    /// Alt+Space prints it after the cheque), the LOTO goods (Ctrl+L), the pinpad test (Ctrl+K)
    /// and the LS Point calculation (Ctrl+Shift+L).
    /// </summary>
    public partial class MainPresenter
    {
        /// <summary>The customer display shows its running string (no line to show).</summary>
        private bool _displayIdle;

        private void SubscribeSaleScreenRequests()
        {
            View.SecondMonitorDisplayGoodsEvent += OnSecondMonitorDisplayGoodsEvent;
            View.Discount2MarketActClickEvent += OnDiscount2MarketActClickEvent;
            View.CashRecieveRequest += OnCashRecieveRequest;
            View.SetGoodsDescriptionRequest += OnSetGoodsDescriptionRequest;
            View.PrintGoodsDescriptionRequest += OnPrintGoodsDescriptionRequest;
            View.ShowLotoInformation += OnShowLotoInformation;
            View.TestPinpadRequest += OnTestPinpadRequest;
            View.LsPointRequest += OnLsPointRequest;
        }

        /// <summary>
        /// Before the screen opens: the customer display of the till's settings, the second screen
        /// (UseSecondDisplay) and the buttons of today's marketing actions.
        /// </summary>
        private void InitSaleScreen()
        {
            customerDisplayManager.InitDisplay(CustomerDisplayFactory.GetDisplay());
            if (AppConfigManager.UseSecondDisplay)
                customerDisplayManager.DetectSecondaryScreen(CurrentChequeInfo.Cheque, View.SecondDisplayItemsShow, View.PromotionList);
            ShowChequeOnDisplays();

            try
            {
                View.InitDiscount2MarketActButtons(Discount2MarketActManager.LoadActiveActs(AppConfigManager.IdCashRegister),
                    Discount2MarketActManager.GetMaxDisplay());
            }
            catch (Exception ex)
            {
                ARMLogger.ErrorException("Не удалось загрузить акции на сегодня", ex);
            }
        }

        /// <summary>
        /// The customer display and the second screen show the current line (its price and the
        /// cheque's total); an empty cheque — the running string of the settings.
        /// </summary>
        private void ShowChequeOnDisplays()
        {
            CHEQUE cheque = CurrentChequeInfo.Cheque;
            CHEQUE_ITEM item = View.GetCurrentChequeItem() ?? cheque.CHEQUE_ITEMS.LastOrDefault();
            if (item != null)
            {
                customerDisplayManager.ShowChequeItem(item, cheque, View.SecondDisplayItemsShow, View.PromotionList);
                _displayIdle = false;
            }
            else if (!_displayIdle)
            {
                customerDisplayManager.PrintRuningString(AppConfigurator.KKMSettings.DisplayText, AppConfigurator.KKMSettings.DisplayTextInterval);
                _displayIdle = true;
            }
        }

        /// <summary>The cashier shows or hides the goods on the second screen: it is drawn again.</summary>
        private void OnSecondMonitorDisplayGoodsEvent(object sender, EventArgs e)
        {
            CHEQUE cheque = CurrentChequeInfo.Cheque;
            customerDisplayManager.DetectSecondaryScreen(cheque, View.SecondDisplayItemsShow, View.PromotionList);
            CHEQUE_ITEM item = View.GetCurrentChequeItem();
            if (item != null)
                customerDisplayManager.ShowChequeItem(item, cheque, View.SecondDisplayItemsShow, View.PromotionList, forceRefreshData: true);
        }

        /// <summary>
        /// A marketing action's button (its act in Tag): the lots window shows the action's goods
        /// and the lot chosen there goes on the cheque; an action that names no goods shows its
        /// description.
        /// </summary>
        private void OnDiscount2MarketActClickEvent(object sender, EventArgs e)
        {
            var act = (sender as Control)?.Tag as Discount2ProgramOnStartup;
            if (act == null || IsGoodsAddingBlocked)
                return;

            Discount2ProgramOnStartupLotSelectorParams actParams = Discount2MarketActManager.GetLotSelectorParams(act);
            if (actParams == null || actParams.Empty)
            {
                Discount2MarketActManager.ShowActs(new[] { act });
                return;
            }

            var lotSelector = new LotSelector
            {
                Params = new LotSelectorParams
                {
                    Goods = actParams.Goods,
                    Groups = actParams.Groups,
                    Classifiers = actParams.Classifiers,
                    Undivided = actParams.Undivided
                }
            };
            lotSelector.SetFilter(string.Empty, CurrentChequeInfo.Cheque);
            AddLotFromLotsWindow(lotSelector);
        }

        /// <summary>The lots window with the selector's lots: the lot chosen there goes on the cheque.</summary>
        private void AddLotFromLotsWindow(LotSelector lotSelector)
        {
            if (FrmLotsSelect.ShowDialog(this, lotSelector, false, CurrentChequeInfo.Cheque) != DialogResult.OK || lotSelector.CurrentStockDetail == null)
                return;
            CHEQUE_ITEM chequeItem = CreateChequeItemByStockDetail(1m, lotSelector.CurrentStockDetail);
            if (chequeItem != null)
                AddChequeItem(chequeItem, true);
        }

        /// <summary>
        /// Cash (F11): the cashier enters the cash received (the window adds the cash payment and
        /// the change), then the cheque is printed.
        /// </summary>
        private void OnCashRecieveRequest(object sender, EventArgs e)
        {
            CHEQUE cheque = CurrentChequeInfo.Cheque;
            if (cheque.CHEQUE_ITEMS.Count == 0)
                return;
            using (var form = new FrmCashSumAp { Cheque = cheque })
            {
                if (form.ShowDialog(View) != DialogResult.OK)
                {
                    RefreshView(true);
                    return;
                }
            }
            OnPrintChequeRequest(new PrintChequeRequestEventArgs(false, false));
        }

        /// <summary>The description of the line's goods (Ctrl+Space).</summary>
        private void OnSetGoodsDescriptionRequest(object sender, ChequeItemEventArgs e)
        {
            if (e.ChequeItem == null)
                return;
            using (var form = new FrmGoodsDescription(e.ChequeItem.ID_GOODS_GLOBAL))
                form.ShowDialog(View);
        }

        /// <summary>
        /// The description of the line's goods is printed after the cheque (Alt+Space; again —
        /// not printed): ChequeManager prints the descriptions of the lines so marked.
        /// </summary>
        private void OnPrintGoodsDescriptionRequest(object sender, ChequeItemEventArgs e)
        {
            CHEQUE_ITEM item = e.ChequeItem;
            if (item == null)
                return;
            item.DESCRIPTION = !item.DESCRIPTION;
            View.SetFlyDescriptionText(item.DESCRIPTION
                ? string.Format("Описание \"{0}\" будет напечатано после чека", item.GOODS_NAME)
                : string.Format("Описание \"{0}\" не будет напечатано", item.GOODS_NAME));
        }

        /// <summary>
        /// Ctrl+L: with LOTO cards the goods sold with the line's goods (FrmLOTOCards), the lot
        /// chosen there goes on the cheque; else the line's categorical groups.
        /// </summary>
        private void OnShowLotoInformation(object sender, ShowLotoRequestEventArgs e)
        {
            if (e.ChequeItem == null)
                return;
            if (!AppConfigurator.EnableLotoCard)
            {
                OnAddCategoricalGroupRequest(sender, e);
                return;
            }

            STOCK_DETAIL lot;
            using (var form = new FrmLOTOCards())
            {
                form.Init(e.ChequeItem.ID_GOODS);
                if (form.ShowDialog(View) != DialogResult.OK || form.StockDetail == null)
                    return;
                lot = form.StockDetail;
            }
            if (IsGoodsAddingBlocked)
                return;
            CHEQUE_ITEM chequeItem = CreateChequeItemByStockDetail(1m, lot);
            if (chequeItem != null)
                AddChequeItem(chequeItem, true);
        }

        /// <summary>
        /// Pinpad test (Ctrl+K): the chosen terminal runs its service operation and prints its
        /// short report.
        /// </summary>
        private void OnTestPinpadRequest(object sender, EventArgs e)
        {
            PinpadType type = new SelectAcquiringTypePresenter().ShowView();
            if (type == PinpadType.None)
                return;
            CardTerminal.Service(type);
            CardTerminal.PrintShortReport(type);
        }

        /// <summary>
        /// LS Point (Ctrl+Shift+L): the buyer's card is scanned and LS Point calculates the cheque;
        /// its written-off points become the card's discount, and the card payment it asks for is
        /// offered when a card payment is added.
        /// </summary>
        private void OnLsPointRequest(object sender, EventArgs e)
        {
            CHEQUE cheque = CurrentChequeInfo.Cheque;
            if (!AppConfigurator.EnableLSPoint || cheque.CHEQUE_ITEMS.Count == 0)
                return;

            string cardNumber;
            using (var form = new FrmScanBarcode())
            {
                if (form.ShowDialog(View) != DialogResult.OK || string.IsNullOrEmpty(form.Barcode))
                    return;
                cardNumber = form.Barcode;
            }
            if (!LSPointWorker.Instance.Calculate(cheque, cardNumber))
                return;

            CurrentChequeInfo.DiscountCardList.RemoveAll(c => c is LSPointCard);
            CurrentChequeInfo.DiscountCardList.Add(new LSPointCard { BARCODE = LSPointWorker.Instance.CardNumber });
            ApplyDiscount();
            RefreshView(true);
            CheckPayments();
        }
    }
}

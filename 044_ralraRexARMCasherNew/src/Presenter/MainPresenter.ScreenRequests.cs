namespace ralraRex.ARMCasherNew.Presenter
{
    #region Using directives
    using System;

    using ralraRex.ARMCasher.BusinessLogic;
    using ralraRex.ARMCasher.BusinessObjects;
    using ralraRex.ARMCasher.Loyalty;
    using ralraRex.ARMCasherNew.Forms;
    using ralraRex.ARMCasherNew.View;
    using ralraRex.ARMCommon;
    using ralraRex.ARMCommon.Config;
    using ralraRex.ARMUtils;
    using ralraRex.KKMWrapper;
    using ralraRex.Loyalty;
    #endregion

    /// <summary>
    /// Sales screen presenter: the screen's requests served by the windows and managers of this
    /// part — the register's reports, drawer and cash-out, the Sberbank terminal's day close and
    /// report, a loyalty programme's card, a card payment made outside the pinpad, the robot's
    /// unloading, the remains here and in the chain, a line's defect record, the categorical
    /// groups, the marketing actions and the clearing of the cheque's discounts.
    /// </summary>
    public partial class MainPresenter
    {
        private void SubscribeScreenRequests()
        {
            View.PrintXReportRequest += OnPrintXReportRequest;
            View.PrintZReportRequest += OnPrintZReportRequest;
            View.CurrentCalculationReportRequest += OnCurrentCalculationReportRequest;
            View.OpenDrawerRequest += OnOpenDrawerRequest;
            View.ShowGoodsRemainsRequest += OnShowGoodsRemainsRequest;
            View.ShowNetRestRequest += OnShowNetRestRequest;
            View.ShowCategoricalGroupsDictionaryRequest += OnShowCategoricalGroupsDictionaryRequest;
            View.ActiveDiscountsRequest += OnActiveDiscountsRequest;
            View.ClearChequeDiscountsRequest += OnClearChequeDiscountsRequest;
            View.UnloadAllFromRobotRequest += OnUnloadAllFromRobotRequest;
            View.UnloadFromRobotRequest += OnUnloadFromRobotRequest;
            View.CashOutRequest += OnCashOutRequest;
            View.AddPaymentsRequest += OnAddPaymentsRequest;
            View.ShowLoyaltyRequest += OnShowLoyaltyRequest;
            View.CloseAcquiringDay += OnCloseAcquiringDay;
            View.AcquiringPrintReport += OnAcquiringPrintReport;
            View.ShowDefectGoodsRequest += OnShowDefectGoodsRequest;
        }

        /// <summary>The defect record of the line's goods and series (Ctrl+B).</summary>
        private void OnShowDefectGoodsRequest(object sender, ChequeItemEventArgs e)
        {
            if (e.ChequeItem != null)
                goodsDefectWarner.ShowGoodsDefectInfo(e.ChequeItem, View);
        }

        /// <summary>The Sberbank terminal closes its day (the slip is printed); no Sberbank acquiring — nothing.</summary>
        private void OnCloseAcquiringDay(object sender, EventArgs e)
        {
            if (AppConfigurator.EnableAcquiringSber)
                CardTerminalSber.CloseDay();
        }

        /// <summary>The Sberbank terminal prints its current report; no Sberbank acquiring — nothing.</summary>
        private void OnAcquiringPrintReport(object sender, EventArgs e)
        {
            if (AppConfigurator.EnableAcquiringSber)
                CardTerminalSber.PrintReport();
        }

        /// <summary>
        /// The cashier picks a loyalty programme and the buyer's card in it; the programme goes on
        /// the cheque and the discounts are counted again. Cards are looked up for the domestic
        /// programme (by the owner's phone), whose service this cash desk has.
        /// </summary>
        private void OnShowLoyaltyRequest(object sender, EventArgs e)
        {
            LoyaltySettings settings;
            using (var view = new FrmLoyality())
            using (var presenter = new LoyaltyPresenter(view))
            {
                presenter.ShowView();
                settings = presenter.LoyaltyType;
            }
            if (settings == null)
                return;

            if (settings.LoyaltyType != LoyaltyType.Domestic)
            {
                UtilsArm.ShowMessageInformationOK(string.Format("Программа \"{0}\": подбор карты на кассе не поддерживается.", settings.NAME));
                return;
            }

            string barcode;
            using (var cards = new SelectLoyaltyDomesticCardPresenter())
            {
                if (!cards.ShowView(string.Empty) || cards.DiscountCard == null)
                    return;
                barcode = cards.DiscountCard.BARCODE;
            }

            ILoyaltyProgram program = LoyaltyProgManager.GetLoyaltyProgram(settings.LoyaltyType, settings.ID_LOYALTY_SETTINGS_GLOBAL, barcode);
            if (!AddLpToCheque(program))
                return;
            ApplyDiscount();
            RefreshView(true);
            CheckPayments();
        }

        /// <summary>A card payment made outside the pinpad is added to the cheque.</summary>
        private void OnAddPaymentsRequest(object sender, EventArgs e)
        {
            if (CurrentChequeInfo.Cheque.CHEQUE_ITEMS.Count == 0)
                return;
            FrmAddChequePayment.ShowForm(FrmAddChequePayment.Mode.Bank, CurrentChequeInfo.Cheque);
            RefreshView(true);
        }

        /// <summary>The robot unloads every robot line of the cheque (the cashier confirms).</summary>
        private void OnUnloadAllFromRobotRequest(object sender, EventArgs e)
        {
            new ArmUnloadRobotFunctor().UnloadAllFromRobot(CurrentChequeInfo.Cheque, PaymentType.Cash, false);
            RefreshView(false);
        }

        /// <summary>The robot unloads one line; why it can't is shown to the cashier.</summary>
        private void OnUnloadFromRobotRequest(object sender, ChequeItemEventArgs e)
        {
            if (e.ChequeItem == null)
                return;
            string message;
            bool removeItem;
            if (!new ArmUnloadRobotFunctor().UnloadOneFromRobot(CurrentChequeInfo.Cheque, e.ChequeItem, PaymentType.Cash, out message, out removeItem)
                && !string.IsNullOrEmpty(message))
            {
                UtilsArm.ShowMessageInformationOK(message);
            }
            RefreshView(false);
        }

        /// <summary>Cash is taken out of the till (its own cheque, printed by the window).</summary>
        private void OnCashOutRequest(object sender, EventArgs e)
        {
            using (var form = new FrmCashOut())
            {
                form.ShowDialog(View);
            }
        }

        private void OnPrintXReportRequest(object sender, EventArgs e)
        {
            CashSessionManager.PrintXReport(true);
        }

        /// <summary>The shift is closed; the screen goes on with an empty cheque.</summary>
        private void OnPrintZReportRequest(object sender, EventArgs e)
        {
            CashSessionManager.PrintZReport();
            RefreshView(true);
        }

        private void OnCurrentCalculationReportRequest(object sender, EventArgs e)
        {
            CashSessionManager.PrintCurrentCalcStateReport();
        }

        /// <summary>The cash drawer of the register opens (nothing without a register).</summary>
        private void OnOpenDrawerRequest(object sender, EventArgs e)
        {
            if (AppConfigurator.KKMSettings.kkmEnable && KkmWrapper.Driver != null)
                KkmWrapper.Driver.OpenDrawer();
        }

        private void OnShowGoodsRemainsRequest(object sender, TextFilterEventArgs e)
        {
            using (var form = new FrmDrugstoreGoodsRemains())
            {
                form.Filter = e.Text;
                form.ShowDialog(View);
            }
        }

        private void OnShowNetRestRequest(object sender, TextFilterEventArgs e)
        {
            NetRestManager.ShowNetRestForm(e.Text);
        }

        /// <summary>The categorical groups; the lot chosen there goes on the cheque.</summary>
        private void OnShowCategoricalGroupsDictionaryRequest(object sender, TextFilterEventArgs e)
        {
            STOCK_DETAIL chosen = null;
            using (var view = new FrmCategoricalGroups("Категорийные группы"))
            using (var presenter = new CategoricalGroupsDictionaryPresenter(view))
            {
                presenter.SelectedStockDetail += (s, a) => chosen = a.StockDetail;
                presenter.ShowView();
            }

            if (chosen == null)
                return;
            CHEQUE_ITEM chequeItem = CreateChequeItemByStockDetail(1m, chosen);
            if (chequeItem != null)
                AddChequeItem(chequeItem, true);
        }

        private void OnActiveDiscountsRequest(object sender, EventArgs e)
        {
            Discount2MarketActManager.ShowActs(Discount2MarketActManager.LoadActiveActs(AppConfigManager.IdCashRegister));
        }

        /// <summary>
        /// The cheque loses its discount cards, programmes and loyalty programmes; its discounts
        /// are counted again.
        /// </summary>
        private void OnClearChequeDiscountsRequest(object sender, EventArgs e)
        {
            CHEQUE cheque = CurrentChequeInfo.Cheque;
            CurrentChequeInfo.DiscountCardList.Clear();
            CurrentChequeInfo.DiscountProgramList.Clear();
            cheque.RemoveAllLp(lp => true);
            RemoveDiscountEvent();
            ApplyDiscount();
            RefreshView(true);
            CheckPayments();
        }
    }
}

namespace ralraRex.ARMCasherNew.Presenter
{
    #region Using directives
    using System;
    using System.Linq;
    using System.Windows.Forms;

    using ralraRex.ARMBusinessLogic;
    using ralraRex.ARMCasher;
    using ralraRex.ARMCasher.BusinessLogic;
    using ralraRex.ARMCasher.BusinessLogic.Events;
    using ralraRex.ARMCasher.BusinessObjects;
    using ralraRex.ARMCasherNew.View;
    using ralraRex.ARMCommon.Log;
    using ralraRex.ARMUtils;
    using ralraRex.CommonEx;
    using ralraRex.Dictionary.BusinessObjects.CategoricalGroups;
    using ralraRex.Hosts;
    using ralraRex.KKMWrapper;
    using ralraRex.MetaData.Extensions.UI;

    using BusinessLogicEvents = ralraRex.ARMCasher.BusinessLogic.Events.BusinessLogicEvents;
    #endregion

    /// <summary>
    /// Sales screen presenter: the screen it drives, the cheque being sold and the requests that
    /// start and end a cheque (print, erase, delete a line). Program creates one per run and
    /// blocks in Run until the screen closes.
    /// </summary>
    public partial class MainPresenter
    {
        private readonly CustomerDisplayManager customerDisplayManager = new CustomerDisplayManager();

        private readonly STOCK_DETAIL_BL stockDetailBl = new STOCK_DETAIL_BL();

        public FrmSaleCheque View { get; private set; }

        /// <summary>
        /// The cheque on the screen with its discount cards and programs.
        /// </summary>
        public ChequeQueueInfo CurrentChequeInfo { get; private set; }

        public MainPresenter(FrmSaleCheque view)
        {
            View = view;
            CurrentChequeInfo = new ChequeQueueInfo(ChequeManager.CreateCheque(ChequeType.Armsale));
            goodsDefectWarner = new ralraRex.ARMCasherNew.Notifications.GoodsDefectWarner();

            View.PrintChequeRequest += OnPrintChequeRequest;
            View.EraseChequeRequest += OnEraseChequeRequest;
            View.DeleteChequeItemRequest += OnDeleteChequeItemRequest;
            View.ShowDiscountCardsRequest += OnShowDiscountCardsRequest;
            SubscribeListRequests();
            SubscribeLotSearching();
            SubscribeScreenRequests();
            SubscribeCashierRequests();
            SubscribeRecipeRequests();
            SubscribeDepositRequests();
            SubscribeRefundRequests();
            SubscribeSaleScreenRequests();
            BusinessLogicEvents.Instance.ChequeFiscalPrinting += ChequeFiscalPrinting;
            // A prescription drug going on the cheque asks for its recipe over the screen: the
            // manager subscribes itself to the item-add start that AddChequeItem raises.
            new PrescriptionControlManager(view);

            View.InitializeForm(CurrentChequeInfo);
        }

        partial void SubscribeRecipeRequests();

        partial void SubscribeDepositRequests();

        partial void SubscribeRefundRequests();

        /// <summary>
        /// Shows the sales screen (with the customer display and today's marketing actions) and
        /// returns when it is closed.
        /// </summary>
        public void Run()
        {
            InitSaleScreen();
            Application.Run(View);
        }

        /// <summary>
        /// A message of the update server (update available, disconnect request, marking error):
        /// shown to the cashier on the sales screen, which may be on another thread.
        /// </summary>
        public void OnServerCommandMessage(EventArgs e)
        {
            var command = e as ServerCommandEventArgs;
            if (command == null || View == null || View.IsDisposed)
                return;

            string message = command.GetDatedMessage();
            var updatePlan = command as ServerCommandUpdatePlanEventArgs;
            if (updatePlan != null)
                message += string.Format(" Версия {0} ({1:dd.MM.yyyy}). {2}", updatePlan.UpdateVersion, updatePlan.CriticalDate, updatePlan.UpdateDescription);

            ARMLogger.Info(message);
            View.PerformSafely(() => View.DisplayMessage(message));
        }

        public void OnPrintChequeRequest(object sender, PrintChequeRequestEventArgs e)
        {
            OnPrintChequeRequest(e);
        }

        /// <summary>
        /// Pays and prints the current cheque (once it went through, PrintCheque starts a new
        /// empty cheque through ViewPostInit). An error that PrintCheque passes on is shown to the
        /// cashier and the cheque stays.
        /// </summary>
        protected virtual void OnPrintChequeRequest(PrintChequeRequestEventArgs e)
        {
            try
            {
                PrintCheque(e);
            }
            catch (Exception ex)
            {
                ARMLogger.ErrorException("Ошибка печати чека", ex);
                ExceptionManager.ShowException(ex);
                RefreshView(true);
            }
        }

        private void OnEraseChequeRequest(object sender, EraseChequeRequestEventArgs e)
        {
            e.IsErased = OnEraseChequeRequest(e);
        }

        /// <summary>
        /// Drops the current cheque: its lots are no longer reserved, its payments go and a new
        /// empty cheque is started. Returns false when the cashier declines.
        /// </summary>
        protected virtual bool OnEraseChequeRequest(EraseChequeRequestEventArgs e)
        {
            CHEQUE cheque = CurrentChequeInfo.Cheque;
            if (e.NeedToAsk && cheque.CHEQUE_ITEMS.Count > 0
                && MessageBox.Show(View, "Очистить чек?", "Внимание", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return false;
            }

            foreach (CHEQUE_ITEM item in cheque.CHEQUE_ITEMS)
            {
                stockDetailBl.Reserve(item.ID_LOT_GLOBAL, 0, cheque.ID_CHEQUE_GLOBAL);
            }
            cheque.ClearChequePayments();

            if (AppConfigurator.EnablePrisma)
            {
                CHEQUE_BL.DeleteFormingCheque();
            }
            BusinessLogicEvents.Instance.OnEndCheque(this, new EndChequeEvent(cheque));

            StartNewCheque();
            return true;
        }

        private void OnDeleteChequeItemRequest(object sender, DeleteChequeItemRequestEventArgs e)
        {
            DeleteItem(e);
        }

        /// <summary>
        /// Takes one line off the cheque (the grid shows CHEQUE_ITEMS, so SourceList is that list)
        /// and frees its reserve; HasDeleted tells the sender whether the line went.
        /// </summary>
        protected void DeleteItem(DeleteChequeItemRequestEventArgs e)
        {
            CHEQUE_ITEM item = e.ChequeItem;
            if (item == null || !e.SourceList.Contains(item))
                return;

            if (e.AskQuestion
                && MessageBox.Show(View, string.Format("Удалить из чека \"{0}\"?", item.GOODS_NAME), "Внимание",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }

            e.SourceList.Remove(item);
            stockDetailBl.Reserve(item.ID_LOT_GLOBAL, 0, CurrentChequeInfo.Cheque.ID_CHEQUE_GLOBAL);
            e.HasDeleted = true;
            RefreshView(true);
        }

        /// <summary>
        /// Redraws the screen and the customer's displays from the current cheque with the points
        /// each loyalty programme writes off; with recalculate the cheque totals are counted again
        /// first.
        /// </summary>
        protected void RefreshView(bool recalculate)
        {
            if (recalculate)
                CurrentChequeInfo.Cheque.CalculateFields();

            View.OnRefreshView(new RefreshMainViewEventArgs(CurrentChequeInfo, LoyaltyDebets(), CategoricalGroupLink));
            ShowChequeOnDisplays();
        }

        /// <summary>
        /// The bonus card among the discount cards of the cheque (null — none).
        /// </summary>
        protected DISCOUNT2_CARD_POLICY FindBonusCard()
        {
            return CurrentChequeInfo.DiscountCardList.FirstOrDefault(c => c.IS_BONUS);
        }

        /// <summary>
        /// Forgets the categorical group offered for a cheque line, so the screen shows none.
        /// </summary>
        protected void ClearCategoricalGroupInformation()
        {
            CategoricalGroupChequeItem = Guid.Empty;
            CategoricalGroupLink = new CATEGORICAL_GROUP_LINK();
        }

        /// <summary>
        /// Sales total of the fiscal register (0 without a register): read before each print
        /// attempt, so that a failed attempt can tell whether the register took the cheque.
        /// </summary>
        protected decimal SalesSum
        {
            get
            {
                return AppConfigurator.KKMSettings.kkmEnable && KkmWrapper.Driver != null
                    ? KkmWrapper.Driver.SalesSum
                    : 0m;
            }
        }

        /// <summary>
        /// A cheque that was not paid or printed is taken out of the cash desk database again (with
        /// its lines and payments); it stays on the screen.
        /// </summary>
        protected void DeleteSavedCheque(CHEQUE cheque)
        {
            try
            {
                new CHEQUE_BL().Delete(cheque, ServerType.Local, true);
            }
            catch (Exception ex)
            {
                ARMLogger.ErrorException("Ошибка удаления сохранённого чека", ex);
            }
        }

        /// <summary>
        /// The loyalty programs of the cheque undo what they did in its transaction.
        /// </summary>
        protected void LoyaltyProgsRollbackProceed(CHEQUE cheque)
        {
            cheque.RollbackLp();
        }

        private void StartNewCheque()
        {
            CurrentChequeInfo.Cheque = ChequeManager.CreateCheque(ChequeType.Armsale);
            CurrentChequeInfo.DiscountCardList.Clear();
            CardTerminalSber.UseOnlyLikePaymentMeans = false;
            RefreshView(true);
        }

        public void Dispose()
        {
            BusinessLogicEvents.Instance.ChequeFiscalPrinting -= ChequeFiscalPrinting;
            if (View != null)
                UnsubscribeListRequests();
            if (View != null && !View.IsDisposed)
                View.Dispose();
        }
    }
}

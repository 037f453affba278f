namespace ralraRex.ARMCasherNew.Presenter
{
    #region Using directives
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;

    using DevExpress.Utils;

    using ralraRex.ARMBusinessLogic;
    using ralraRex.ARMCasher.BusinessObjects;
    using ralraRex.ARMCasherNew.View;
    using ralraRex.ARMCommon;
    using ralraRex.ARMCommon.Log;
    using ralraRex.ARMPinpad;
    using ralraRex.ARMUtils;
    using ralraRex.Discount2.BusinessObjects;
    using ralraRex.Loyalty;
    using ralraRex.MetaData.Extensions.UI;
    #endregion

    /// <summary>
    /// Sales screen presenter: quantities, payments, the fiscal print failures, the cheque lists
    /// and the goods requested from the robot — the members the other pieces call.
    /// </summary>
    public partial class MainPresenter
    {
        /// <summary>
        /// Goods requested for unloading from the robot (lots window) and not yet on the cheque:
        /// the next addition of that lot takes the requested line and its quantity.
        /// </summary>
        private readonly List<CHEQUE_ITEM> _requestedForUnload = new List<CHEQUE_ITEM>();

        /// <summary>
        /// Scanned marking codes resolved to their SGTIN (the codes on the cheque lines).
        /// </summary>
        private readonly ralraRex.Kiz.Extensions.Caches.ScanningCache _scanningCache = new ralraRex.Kiz.Extensions.Caches.ScanningCache();

        /// <summary>
        /// Set while a payment dialog (the Sber terminal) is open: no goods are added meanwhile.
        /// </summary>
        public bool IsGoodsAddingBlocked { get; set; }

        private void SubscribeListRequests()
        {
            View.SetGoodsCountRequest += OnSetGoodsCount;
            View.ChequeListRequest += OnChequeListRequest;
            View.FaultyChequeListRequest += OnFaultyChequeListRequest;
            View.ShowGoodsLgotaRecipeRequest += OnShowGoodsLgotaRecipeRequest;
            View.ShowGoodsLgotaRecipeRequestIfNeeded += OnShowGoodsLgotaRecipeRequestIfNeeded;
        }

        private void UnsubscribeListRequests()
        {
            View.SetGoodsCountRequest -= OnSetGoodsCount;
            View.ChequeListRequest -= OnChequeListRequest;
            View.FaultyChequeListRequest -= OnFaultyChequeListRequest;
            View.ShowGoodsLgotaRecipeRequest -= OnShowGoodsLgotaRecipeRequest;
            View.ShowGoodsLgotaRecipeRequestIfNeeded -= OnShowGoodsLgotaRecipeRequestIfNeeded;
        }

        private void OnShowGoodsLgotaRecipeRequest(object sender, EventArgs e)
        {
            ShowGoodsLgotaRecipeForm();
        }

        private void OnShowGoodsLgotaRecipeRequestIfNeeded(object sender, EventArgs e)
        {
            ShowGoodsLgotaRecipeRequestFormIfNeeded();
        }

        #region Quantity

        protected void ShowWrongBarcodeMessage()
        {
            View.PerformSafely(() => View.SetFlyDescriptionText("Отсканированный код не является КИЗ."));
        }

        /// <summary>
        /// The quantity window with the goods name and course dose: the entered quantity (null —
        /// cancelled) and the quantity of the lot still accessible to this cheque.
        /// </summary>
        protected virtual Tuple<decimal?, decimal> ShowQuantityFormInternal(Guid idChequeGlobal, Guid idLotGlobal, decimal quantity,
            decimal accessible, string goodsName, decimal? minQuantity, bool isWeight, bool quantityValidate,
            bool checkPermission, bool throwException, string courseDose)
        {
            return FrmQuantity.ShowForm<FrmQuantityTitled>(idChequeGlobal, idLotGlobal, quantity, accessible, goodsName,
                minQuantity, isWeight, quantityValidate, checkPermission, throwException, courseDose);
        }

        /// <summary>
        /// Sets the quantity of a cheque line: the lot is reserved for the cheque with all its
        /// lines, the discounts are counted again. With checkAccessible a quantity above what the
        /// lot has for this cheque is refused. Returns whether the line took the quantity.
        /// </summary>
        protected bool SetGoodsCount(CHEQUE_ITEM item, decimal quantity, decimal accessible, bool checkAccessible)
        {
            if (item == null || quantity <= 0)
                return false;

            if (checkAccessible && quantity > accessible)
            {
                View.ShowMessage(string.Format("Недостаточно товара. Доступно: {0}", accessible), null, MessageBoxIcon.Hand);
                return false;
            }

            CHEQUE cheque = CurrentChequeInfo.Cheque;
            decimal otherLines = cheque.CHEQUE_ITEMS.Where(i => i != item && i.ID_LOT_GLOBAL == item.ID_LOT_GLOBAL).Sum(i => i.QUANTITY);
            stockDetailBl.Reserve(item.ID_LOT_GLOBAL, otherLines + quantity, cheque.ID_CHEQUE_GLOBAL);
            item.QUANTITY = quantity;

            ApplyDiscount();
            RefreshView(true);
            CheckPayments();
            return true;
        }

        /// <summary>
        /// The quantity request of the screen: a line of a split marked pack goes through its
        /// code; a quantity the sender already knows is set as it is; else the window asks it.
        /// </summary>
        protected void OnSetGoodsCount(object sender, ChequeItemEventArgs e)
        {
            CHEQUE_ITEM item = e.ChequeItem;
            if (item == null)
                return;

            if (e.Kiz != null)
            {
                DefaultBoolean result = DefaultBoolean.Default;
                while (result == DefaultBoolean.Default)
                    result = SetGoodsCount(e.Kiz, item);
                return;
            }

            Guid idCheque = CurrentChequeInfo.Cheque.ID_CHEQUE_GLOBAL;
            decimal accessible = stockDetailBl.GetAccessible(item.ID_LOT_GLOBAL, idCheque);
            if (e.Quantity.HasValue)
            {
                SetGoodsCount(item, e.Quantity.Value, accessible, false);
                return;
            }

            var entered = ShowQuantityFormInternal(idCheque, item.ID_LOT_GLOBAL, item.QUANTITY, accessible, item.GOODS_NAME, null,
                item.IS_WEIGHT, !item.ISPREPAYMENT, true, true, item.CourseDose);
            if (entered.Item1.HasValue && entered.Item1.Value != item.QUANTITY)
                SetGoodsCount(item, entered.Item1.Value, entered.Item2, true);
        }

        /// <summary>
        /// Takes the line with this id off the cheque without asking (the last code of the line
        /// was scanned off).
        /// </summary>
        protected void DeleteChequeItem(object sender, DeleteChequeItemEventArgs e)
        {
            CHEQUE_ITEM item = CurrentChequeInfo.Cheque.CHEQUE_ITEMS.FirstOrDefault(i => i.ID_CHEQUE_ITEM_GLOBAL == e.IdChequeItemGlobal);
            if (item == null)
                return;

            DeleteItem(new DeleteChequeItemRequestEventArgs(item, View.GetChequeSourceList(), false));
            ApplyDiscount();
            RefreshView(true);
            CheckPayments();
        }

        #endregion

        #region Adding goods

        /// <summary>
        /// The lots window asks the robot to unload this line: the pick order goes to the robot
        /// and the line waits for the cheque (once per lot; isFirst — the first pack of the lot).
        /// </summary>
        public void TestAndAddForUnloadOrder(CHEQUE_ITEM item, bool addPickOrder, bool isFirst)
        {
            if (item == null || item.QUANTITY <= 0)
                return;

            CHEQUE_ITEM requested = _requestedForUnload.FirstOrDefault(i => i.ID_LOT_GLOBAL == item.ID_LOT_GLOBAL);
            if (requested != null)
            {
                if (isFirst)
                    return;
                _requestedForUnload.Remove(requested);
            }

            if (addPickOrder)
                ArmRobotBL.AddPickOrder(new List<CHEQUE_ITEM> { item }, CurrentChequeInfo.Cheque);
            _requestedForUnload.Add(item);
        }

        /// <summary>
        /// The line requested from the robot for the lot of chequeItem that is not on the cheque
        /// yet (null — none); it leaves the waiting list.
        /// </summary>
        protected CHEQUE_ITEM GetRequestedForUnloadNotChequeItem(CHEQUE_ITEM chequeItem)
        {
            CHEQUE_ITEM requested = _requestedForUnload.FirstOrDefault(i => i.ID_LOT_GLOBAL == chequeItem.ID_LOT_GLOBAL
                && !CurrentChequeInfo.Cheque.CHEQUE_ITEMS.Contains(i));
            if (requested != null)
                _requestedForUnload.Remove(requested);
            return requested;
        }

        /// <summary>
        /// Puts the line on the cheque (at position, or last): the quantity is asked when
        /// askQuantity, the lot is reserved for the cheque, the discounts are counted again.
        /// Nothing is added while a payment dialog is open. With showCg the line's categorical
        /// groups follow as Ctrl+L opens them (the window in the classic view, else the related
        /// goods panel).
        /// </summary>
        protected virtual bool AddChequeItemInner(CHEQUE_ITEM chequeItem, bool askQuantity, bool associatedGoods, int position, bool showCg)
        {
            if (IsGoodsAddingBlocked)
            {
                ARMLogger.Trace("Добавление товара заблокировано: идёт оплата");
                return false;
            }

            CHEQUE cheque = CurrentChequeInfo.Cheque;
            decimal accessible = stockDetailBl.GetAccessible(chequeItem.ID_LOT_GLOBAL, cheque.ID_CHEQUE_GLOBAL);
            decimal onCheque = cheque.CHEQUE_ITEMS.Where(i => i.ID_LOT_GLOBAL == chequeItem.ID_LOT_GLOBAL).Sum(i => i.QUANTITY);
            if (askQuantity)
            {
                var entered = ShowQuantityFormInternal(cheque.ID_CHEQUE_GLOBAL, chequeItem.ID_LOT_GLOBAL, chequeItem.QUANTITY,
                    accessible - onCheque, chequeItem.GOODS_NAME, null, chequeItem.IS_WEIGHT, !chequeItem.ISPREPAYMENT, true, true,
                    chequeItem.CourseDose);
                if (!entered.Item1.HasValue || entered.Item1.Value <= 0)
                    return false;
                chequeItem.QUANTITY = entered.Item1.Value;
            }

            stockDetailBl.Reserve(chequeItem.ID_LOT_GLOBAL, onCheque + chequeItem.QUANTITY, cheque.ID_CHEQUE_GLOBAL);
            chequeItem.Cheque = cheque;
            if (position >= 0 && position <= cheque.CHEQUE_ITEMS.Count)
                cheque.CHEQUE_ITEMS.Insert(position, chequeItem);
            else
                cheque.CHEQUE_ITEMS.Add(chequeItem);

            ApplyDiscount();
            RefreshView(true);
            CheckPayments();
            if (showCg)
                OnAddCategoricalGroupRequest(View, new ShowLotoRequestEventArgs(chequeItem, View.IsClassicView, false));
            return true;
        }

        #endregion

        #region Discounts

        /// <summary>
        /// Counts the discounts of the cheque again from its cards, insurance policies and
        /// programs.
        /// </summary>
        protected void ApplyDiscount()
        {
            CHEQUE cheque = CurrentChequeInfo.Cheque;
            List<DISCOUNT2_CARD_POLICY> cards = CurrentChequeInfo.DiscountCardList;
            var cardItems = cards.Where(c => c.ID_DISCOUNT2_INSURANCE_POLICY_GLOBAL == Guid.Empty)
                .Select(c => new DISCOUNT_CARD_ITEM(c.ID_DISCOUNT2_CARD_GLOBAL,
                    c.SpecialDiscountParam == null ? 0m : c.SpecialDiscountParam.DecimalValue ?? 0m, c.BARCODE))
                .ToList();
            var policyItems = cards.Where(c => c.ID_DISCOUNT2_INSURANCE_POLICY_GLOBAL != Guid.Empty)
                .Select(c => new DISCOUNT_INSURANCE_POLICY_ITEM { ID_DISCOUNT2_INSURANCE_POLICY_GLOBAL = c.ID_DISCOUNT2_INSURANCE_POLICY_GLOBAL, NUMBER = c.NUMBER })
                .ToList();
            var programItems = CurrentChequeInfo.DiscountProgramList
                .Select(p => new DISCOUNT_PROGRAM_ITEM(p.ID_DISCOUNT2_PROGRAM_GLOBAL, p.BARCODE_ENTERED))
                .ToList();

            DiscountManager.ApplyDiscount(cheque, cardItems, policyItems, programItems, cards, cheque.IsInternetOrder);
        }

        /// <summary>
        /// Takes the discount program (Guid.Empty — none) off the cheque with the discounts it gave.
        /// </summary>
        protected void RemoveDiscountProgram(CHEQUE cheque, Guid idDiscountProgramGlobal)
        {
            if (cheque == null || idDiscountProgramGlobal == Guid.Empty)
                return;

            cheque.DiscountProgramList.RemoveAll(p => p.ID_DISCOUNT2_PROGRAM_GLOBAL == idDiscountProgramGlobal);
            foreach (CHEQUE_ITEM item in cheque.CHEQUE_ITEMS)
                item.Discount2MakeItemList.RemoveAll(d => d.ID_DISCOUNT2_PROGRAM_GLOBAL == idDiscountProgramGlobal);
            cheque.CalculateFields();
        }

        /// <summary>
        /// Takes the discounts of the loyalty programs (LP_… rows) off the cheque lines.
        /// </summary>
        protected void CancelLoyaltyDiscount()
        {
            CHEQUE cheque = CurrentChequeInfo.Cheque;
            foreach (CHEQUE_ITEM item in cheque.CHEQUE_ITEMS)
                item.Discount2MakeItemList.RemoveAll(d => (d.TYPE ?? string.Empty).StartsWith("LP_"));
            cheque.CalculateFields();
        }

        #endregion

        #region Payments and printing

        /// <summary>
        /// The payments must make the cheque sum: when some payment is there and the total
        /// differs, the cash payment is made again from the money received (at most the sum).
        /// </summary>
        protected void CheckPayments()
        {
            CHEQUE cheque = CurrentChequeInfo.Cheque;
            if (cheque.CHEQUE_PAYMENTS_SUM > 0 && cheque.CHEQUE_PAYMENTS_SUM != cheque.SUMM)
            {
                cheque.RemoveAllChequePayments(p => p.SEPARATE_TYPE_ENUM == PaymentType.Cash);
                decimal payment = cheque.Recive > 0 ? Math.Min(cheque.Recive, cheque.SUMM) : cheque.SUMM;
                if (payment - cheque.CHEQUE_PAYMENTS_SUM > 0)
                    cheque.AddChequePayment(new CHEQUE_PAYMENT(payment - cheque.CHEQUE_PAYMENTS_SUM, PaymentType.Cash));
            }
        }

        /// <summary>
        /// A cash sale: what the other payments leave unpaid is paid in cash.
        /// </summary>
        protected void AutoFillCashPayment()
        {
            CHEQUE cheque = CurrentChequeInfo.Cheque;
            decimal rest = cheque.SUMM - cheque.CHEQUE_PAYMENTS_SUM;
            if (rest > 0)
                cheque.AddChequePayment(new CHEQUE_PAYMENT(rest, PaymentType.Cash));
        }

        /// <summary>
        /// Before the card pays: the cheque goes to the open cash session, as a cash sale does
        /// before it is checked.
        /// </summary>
        protected void BeforeChequePayment()
        {
            CashSessionManager.SetCashSessionToCheque(CurrentChequeInfo.Cheque);
        }

        /// <summary>
        /// The provisor's cheques are put aside (deposited) for the cash desk, each with its
        /// prepaid payments; with showMessage the provisor is told. False — one was not put
        /// aside (the error is shown).
        /// </summary>
        protected bool PrintDepositeCheque(List<CHEQUE> cheques, bool showMessage)
        {
            foreach (CHEQUE cheque in cheques)
            {
                try
                {
                    ChequeManager.PrintDepositedCheque(cheque);
                }
                catch (Exception ex)
                {
                    ARMLogger.ErrorException("Ошибка сохранения отложенного чека", ex);
                    ExceptionManager.ShowException(ex);
                    return false;
                }
            }

            if (showMessage)
                UtilsArm.ShowMessageInformationOK(cheques.Count == 1 ? "Чек отложен." : "Чеки отложены.");
            return true;
        }

        /// <summary>
        /// A fiscal print (or the saving after it) failed. When the register's sales total grew
        /// by the cheque sum, the register took the cheque: it is finished and no retry follows.
        /// Else the cashier chooses to print again (true); a refusal passes the error on.
        /// </summary>
        protected bool WorkPrintChequeException(Exception ex, CHEQUE cheque, ICardAuthorizeTransaction transaction, decimal kkmSumBefore)
        {
            ARMLogger.ErrorException("Ошибка печати чека", ex);

            decimal kkmSumAfter = SalesSum;
            if (kkmSumBefore > 0 && kkmSumAfter - kkmSumBefore == cheque.SUMM)
            {
                ARMLogger.Info(string.Format("Чек зарегистрирован в ККМ (сумма продаж {0} -> {1})", kkmSumBefore, kkmSumAfter));
                ChequeManager.ChequePostProcess(cheque);
                return false;
            }

            string message = ex.Message + Environment.NewLine + Environment.NewLine + "Повторить печать чека?";
            if (transaction != null)
                message = "Оплата картой проведена. " + message;
            if (MessageBox.Show(View, message, "Ошибка печати чека", MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.Yes)
                return true;

            if (ex is ChequePrintException)
                throw (ChequePrintException)ex;
            throw new ChequePrintException(ex.Message, ex);
        }

        /// <summary>
        /// The text at the end of the fiscal cheque: the loyalty card's messages or the marketing
        /// actions of the cheque (PrintCheque puts the register's own end text back afterwards).
        /// </summary>
        protected void AppendChequeText(CHEQUE cheque)
        {
            if (cheque == null)
                return;
            LoyaltyCard card = cheque.LoyaltyPrograms.Values
                .Select(lp => lp.GetLoyaltyCard() as LoyaltyCard)
                .FirstOrDefault(c => c != null);
            ChequeManager.SetChequeEndTextMarketingActionsApplied(cheque, card);
        }

        /// <summary>
        /// After a sale (or a failed one) the screen shows the last cheque's totals and a new
        /// cheque starts; ClearArmReserve frees the lots the cheque held. With askQuestion the
        /// cashier confirms first.
        /// </summary>
        protected void ViewPostInit(FrmSaleCheque.FormPostInitParam param, bool askQuestion, bool startNewCheque, bool chequePrinted)
        {
            CHEQUE cheque = CurrentChequeInfo.Cheque;
            if (askQuestion && cheque.CHEQUE_ITEMS.Count > 0
                && MessageBox.Show(View, "Очистить чек?", "Внимание", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }

            if (param == FrmSaleCheque.FormPostInitParam.ClearArmReserve)
            {
                foreach (CHEQUE_ITEM item in cheque.CHEQUE_ITEMS)
                    stockDetailBl.Reserve(item.ID_LOT_GLOBAL, 0, cheque.ID_CHEQUE_GLOBAL);
            }

            if (chequePrinted)
                View.FormPostInit(CurrentChequeInfo, param);
            _requestedForUnload.Clear();

            if (startNewCheque)
                StartNewCheque();
            else
                RefreshView(true);
        }

        /// <summary>
        /// A print failure left the loyalty program's work half done: it is undone, the loyalty
        /// discount goes and the unsaved cheque is taken out of the database; the cashier sees why.
        /// </summary>
        protected void WorkLoyaltyException(ralraRex.ARMCasher.Loyalty.LoyaltyException exception)
        {
            CHEQUE cheque = CurrentChequeInfo.Cheque;
            LoyaltyProgsRollbackProceed(cheque);
            CancelLoyaltyDiscount();
            DeleteSavedCheque(cheque);
            RefreshView(true);
        }

        #endregion

        #region Cheque lists

        private void OnChequeListRequest(object sender, EventArgs e)
        {
            using (var view = new FrmChequeList("Чеки смены"))
            using (var presenter = new ChequeListPresenter(view))
            {
                presenter.ShowView();
            }
        }

        private void OnFaultyChequeListRequest(object sender, FaultyChequeListRequestEventArgs e)
        {
            ShowFaultyCheque(e.ShowConfirm, e.Message);
        }

        /// <summary>
        /// The list of cheques the register did not confirm (print again, in cash, by card or
        /// without the register). With showConfirm the cashier is asked first.
        /// </summary>
        protected void ShowFaultyCheque(bool showConfirm, string message = null)
        {
            if (showConfirm && MessageBox.Show(View, message ?? "Чек не напечатан. Открыть список сбойных чеков?", "Внимание",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }

            using (var view = new FrmChequeList("Сбойные чеки"))
            using (var presenter = new FaultyChequePresenter(this, view))
            {
                presenter.ShowView();
            }
            RefreshView(true);
        }

        #endregion
    }
}

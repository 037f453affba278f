/*
 * Lists sale receipts so the cashier can pick one to return, reprint, or open as an optics
 * receipt. The constructor loads the current cash session's receipts and registers hotkeys, some
 * only when the user has permission. RefreshData builds a WHERE prefix. RefreshDataFromDb adds
 * conditions that depend on whether the app is online, loads the receipts into the shared
 * MasterList, and RefreshData then binds them to MasterBs and updates the totals. HotKeyHandler
 * sends Return to Enter, which checks the selected receipt in a fixed order. Enter either refuses,
 * asks for confirmation, or opens the return form, telling it whether only a full refund is
 * allowed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCommon;
using ralraRex.ARMUtils;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.CommonEx;
using System.Windows.Forms;
using ralraRex.Discount2.BusinessObjects;
using ralraRex.ARMCasher;
using ralraRex.Discount2.Client.TrustLetter.New.BusinessObjects;
using ralraRex.MetaData.Core;

namespace ralraRex.ARMCasherNew.Presenter
{
    internal class SaleChequePresenter : BaseChequeListPresenter<ISaleChequeView>
    {
        /// <summary>
        /// Data is loaded before the hotkeys are registered, so the view already has a bound list
        /// when the labels appear. The F11 label is added only when AllowDateSelection is true at
        /// construction time.
        /// </summary>
        public SaleChequePresenter(ISaleChequeView view)
            : base(view)
        {
            // An empty filter makes RefreshData limit the list to the current cash session, or
            // show an empty list when no session is open.
            RefreshData(string.Empty);

            var dic = new Dictionary<Keys, string>();

            dic.Add(Keys.Return, "Возврат");
            dic.Add(Keys.F3, "Копия чека");

            if (this.AllowDateSelection)
            {
                dic.Add(Keys.F11, "Выбор даты");
            }

            // This key is the combination of F3 and Alt, so it is a different dictionary key from
            // plain F3.
            dic.Add(Keys.F3 | Keys.Alt, "Квитанция Оптика");


            View.RegHotKeys(dic);
        }

        /// <summary>
        /// Evaluated again on every read through the security manager, so nothing is cached.
        /// </summary>
        private bool AllowDateSelection
        {
            get { return ArmSecurityManager.OperationPermitionIsValid(ArmSecurityOperation.SHowSaleChequesForAnyDate); }
        }

        /// <summary>
        /// Takes one of three branches. A non-empty filter replaces the session restriction.
        /// Otherwise the current session id is used. With no open session the list is empty. Every
        /// branch then runs the same fill, clear, bind and totals steps, so the view is always
        /// rebound.
        /// </summary>
        private void RefreshData(string filter)
        {
            string filterWhere = string.Empty;
            ralraRex.ARMCasher.BusinessObjects.CASH_SESSION cashSession = CashSessionManager.CurrentCashSession;

            if (!string.IsNullOrEmpty(filter))
            {
                // The trailing AND lets RefreshDataFromDb append its own conditions directly. For
                // example, a filter "X" becomes "X AND CHEQUE_TYPE = 'SALE' ...".
                filterWhere = string.Format("{0} AND", filter);
                RefreshDataFromDb(filterWhere);
            }
            else if (cashSession != null)
            {
                // The session's global id is put in quotes, which gives a condition such as
                // ID_CASH_SESSION_GLOBAL = '<id>' AND.
                filterWhere = string.Format("ID_CASH_SESSION_GLOBAL = '{0}' AND", cashSession.ID_CASH_SESSION_GLOBAL);
                RefreshDataFromDb(filterWhere);
            }
            else
            {
                // With no session and no filter, the list is empty, so the binding and
                // FillTotalInto show a count of 0, a sum of 0 and an average of 0.
                this.MasterList = new List<ralraRex.ARMCasher.BusinessObjects.CHEQUE>();
            }

            // Runs before binding, so the view shows the filled-in values as soon as the list is
            // bound.
            this.Model.FillEmptyValuesFromServerDb(this.MasterList);
            // Detail rows belong to the previous selection, so they are cleared before the new
            // master list is bound.
            this.DetailBs.Clear();
            this.MasterBs.DataSource = this.MasterList;
            this.View.BindList(this.MasterBs);

            this.FillTotalInto();
        }

        /// <summary>
        /// The connection state picks three things together: the document states to query, the
        /// connection string and the server type. When disconnected, only receipts in state PROC
        /// are read through ServerConnectionString as ArmServer. Otherwise, PRINTED and SAVE_SERVER
        /// receipts are read through ClientConnectionString as Host, with one more exclusion on
        /// ID_TABLE_DATA_DOCUMENT_BASE.
        /// </summary>
        private void RefreshDataFromDb(string filterWhere)
        {
            string where;
            ServerType serverType;
            string mConnectionStringHost;
            if (MultiServerBL.OnlineState == OnlineState.Disconnected)
            {
                where = string.Format("{0} CHEQUE_TYPE = 'SALE' AND DOCUMENT_STATE IN ('PROC')", filterWhere);
                serverType = ServerType.ArmServer;
                mConnectionStringHost = MultiServerBL.ServerConnectionString;
            }
            else
            {
                where = string.Format("{0} CHEQUE_TYPE = 'SALE' AND DOCUMENT_STATE IN ('PRINTED', 'SAVE_SERVER') AND [ID_TABLE_DATA_DOCUMENT_BASE] <> 65", filterWhere);
                serverType = ServerType.Host;
                mConnectionStringHost = MultiServerBL.ClientConnectionString;
            }

            // Replaces MasterList completely. The same serverType is then passed to Fill, so the
            // extra receipt data comes from the same side the list was read from.
            this.MasterList = Model.ListForReturn(where, mConnectionStringHost);
            ralraRex.ARMBusinessLogic.CHEQUE_EXTENSIONS.Fill(this.MasterList, serverType, this.Model, this.PaymentModel);
        }
        /// <summary>
        /// Returns true when the stored state is null, empty or exactly "PROC". Any other state,
        /// for example "PRINTED", shows an error and returns false. Enter then returns true, so the
        /// key press counts as handled.
        /// </summary>
        private bool ValidateReturn(Guid idChequeGlobal)
        {
            var currentstate = new CHEQUE_BL().GetChequeState(idChequeGlobal);
            if (!string.IsNullOrEmpty(currentstate)
                && currentstate.CompareTo("PROC") != 0)
            {//так как локально мы вернули чек
                UtilsArm.ShowMessageErrorOK("Чек в F3 TAIL существует, но не отработан." + Environment.NewLine +
                                          "Возврат по данной позиции невозможен.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Set from outside this class. frm_UpdateGoodsDayEvent uses it, and when it is null the
        /// banner refresh is skipped.
        /// </summary>
        public FrmSaleCheque FrmSaleCheque { get; set; }

        /// <summary>
        /// The switch compares the full KeyData, so Alt+F3 matches no case and falls through to the
        /// checks below. F11 always returns after the dialog. Return returns only when Enter
        /// reports true. Otherwise it falls through, but its KeyCode is not F3, so nothing more
        /// happens.
        /// </summary>
        protected override void HotKeyHandler(System.Windows.Forms.KeyEventArgs obj)
        {
            switch (obj.KeyData)
            {
                case Keys.Return:
                    if (Enter())
                        return;
                    break;
                case Keys.F11:
                    using (var frm = new FrmDatePicker())
                    {
                        if (frm.ShowDialog() == DialogResult.OK)
                        {
                            // The range runs from the picked value to one second before the same
                            // moment on the next day. When the picked value is midnight, this
                            // covers that whole calendar day.
                            string dateFrom = Utils.SqlDate(frm.Date);
                            string dateTo = Utils.SqlDate(frm.Date.AddDays(1).AddSeconds(-1));
                            // Keeps only receipts that have at least one CHEQUE_PAYMENT row. The
                            // filter is non-empty, so RefreshData drops the current-session
                            // restriction and any session's receipts for that day are listed.
                            string filterString =
                                string.Format(
                                    "ID_CHEQUE_GLOBAL IN (SELECT DISTINCT ID_CHEQUE_GLOBAL FROM CHEQUE_PAYMENT) AND DATE_CHEQUE BETWEEN '{0}' AND '{1}'",
                                    new object[] { dateFrom, dateTo });
                            RefreshData(filterString);
                        }
                    }
                    return;
            }

            // Any key combination that includes Alt goes to the optics receipt. Without Alt, only
            // KeyCode is compared, so Shift+F3 or Ctrl+F3 also prints a copy.
            if (obj.Alt == true)
            {
                if (obj.KeyCode == Keys.F3)
                {
                    AltF3();
                }
            }
            else
              if (obj.KeyCode == Keys.F3)
            {//копия чека
                ChequeManager.PrintChequeCopy((CHEQUE)this.MasterBs.Current);
            }
        }

        /// <summary>
        /// Does nothing when no row is selected. Otherwise the report is shown for the selected
        /// receipt's global id, with false as the second argument.
        /// </summary>
        private void AltF3()
        {
            var current = (CHEQUE)this.MasterBs.Current;
            if (current != null)
            {
                var receipt = new OptikaReport();
                receipt.ShowReport(current.ID_CHEQUE_GLOBAL, false);
            }
        }

        #region SaleReturnCheque
        /// <summary>
        /// The return value tells HotKeyHandler whether to stop: true for a failed state check, a
        /// refusal to admin-only returns, or a declined prompt. Other refusals, a completed dialog
        /// and an empty selection return false. The checks run in order: receipt state, admin
        /// rights, prepayment, marked goods, concession prescription, partially used prepayment,
        /// non-cash reminder, then the full-refund prompts. Finally partialRefundApplyable is
        /// passed to ForceFullRefund, so true forces a full refund.
        /// </summary>
        private bool Enter()
        {
            if (this.MasterBs.Current != null)
            {
                // The form is created and subscribed before validation. On an early return it is
                // never shown.
                var returnCheque = new FrmReturnCheque();
                returnCheque.UpdateGoodsDayEvent += new EventHandler(frm_UpdateGoodsDayEvent);
                var master = (CHEQUE)this.MasterBs.Current;
                var bll = new ralraRex.ARMCasher.BusinessLogic.CHEQUE_BL();
                bll.GetRefundChequeList(master.ID_CHEQUE_GLOBAL, ServerType.Host);
                if (!ValidateReturn(master.ID_CHEQUE_GLOBAL))
                    return true;
                returnCheque.IdChequeBaseGlobal = master.ID_CHEQUE_GLOBAL;
                // True when the receipt was paid by NonCashOperation, or is Mixed with at least
                // one NonCashOperation part, and also an acquiring option is enabled or the
                // receipt used online internet acquiring. For example, a Mixed receipt with one
                // NonCashOperation payment and EnableAcquiringSber set gives true.
                returnCheque.AcquiringReturn = (master.CHEQUE_PAYMENT_TYPE == PaymentType.NonCashOperation
                           || (master.CHEQUE_PAYMENT_TYPE == PaymentType.Mixed
                               && master.CHEQUE_PAYMENTS.Any(p => p.SEPARATE_TYPE_ENUM == PaymentType.NonCashOperation)))
                           && (AppConfigurator.EnableAcquiringSber
                               || AppConfigurator.EnableAcquiringMKB
                               || AppConfigurator.EnableAcquiringIngenico
                               || master.IS_ONLINE_INTERNET_AQUIRING);


                // This flag also covers plain NonCash receipts, not only Mixed ones. For an Gardelia
                // internet order it is cleared so that the mixed-payment refusal and prompt below
                // do not apply.
                bool isMixedPayment = master.CHEQUE_PAYMENT_TYPE == PaymentType.Mixed || master.CHEQUE_PAYMENT_TYPE == PaymentType.NonCash;
                if (AppConfigurator.IsGardeliaLic &&
                    (master.CHEQUE_PAYMENT_TYPE == PaymentType.TrustLetter || master.CHEQUE_PAYMENT_TYPE == PaymentType.NonCash || master.CHEQUE_PAYMENT_TYPE == PaymentType.DriverBonus))
                {
                    bool isGardeliaInternetOrder = bll.IsGardeliaInternetOrder(master.ID_CHEQUE_GLOBAL);
                    if (isGardeliaInternetOrder)
                    {
                        isMixedPayment = false;
                        returnCheque.IsGardeliaInternetOrder = true;
                    }
                }

                // Only a SBER discount with a positive amount counts. A SBER line with zero amount
                // does not.
                bool isUsedSberBonus = master.DiscountList.Any(discount => discount.TYPE == "SBER" && discount.AMOUNT > 0);//была ли использована скидка баллами Сбера
                bool wasApplayed = master.DiscountList.Any(d => d.TYPE == "SP_EX"); //Была ли применена скидка по лояльности Моё здоровье (SP_EX)
                // Both the separate type and the payment type must be ByTrustLetter for a payment
                // to count.
                bool hasTrustLetter = master.CHEQUE_PAYMENTS.Any(pay => pay.SEPARATE_TYPE_ENUM == PaymentType.ByTrustLetter && pay.TYPE_PAYMENT_ENUM == PaymentType.ByTrustLetter);
                bool isGardelia = false;
                bool isCALROREX = false;
                // A null TYPE is treated as an empty string so StartsWith cannot throw. A
                // DISCOUNT_MOBILE line also needs a non-empty barcode to count.
                bool is_DISCOUNT_MOBILE = master.DiscountList.Any(d => (d.TYPE ?? string.Empty).StartsWith("DISCOUNT_MOBILE") && !string.IsNullOrEmpty(d.BARCODE));
                bool is_LpDomestic = master.DiscountList.Any(d => (d.TYPE ?? string.Empty).StartsWith("LP_DOMESTIC"));
                // The starting value is true only for a single item that is not marked, with
                // quantity 1 or sold by weight. Such a receipt is already forced to a full refund,
                // so the prompts near the end are skipped.
                bool partialRefundApplyable = master.CHEQUE_ITEMS.Count == 1 && !master.CHEQUE_ITEMS[0].IS_KIZ && (master.CHEQUE_ITEMS[0].QUANTITY == 1 || master.CHEQUE_ITEMS[0].IS_WEIGHT);
                
                // A receipt from another session, or any receipt while no session is open, that
                // had the SP_EX discount can be returned only by an admin. Returning true marks
                // the key press as handled.
                if (CashSessionManager.CurrentCashSession == null || master.ID_CASH_SESSION_GLOBAL != CashSessionManager.CurrentCashSession.ID_CASH_SESSION_GLOBAL)
                {
                    if ((wasApplayed) && !ralraRex.ARMCasher.ArmSecurityManager.CurrentUserIsAdmin)
                    {
                        ralraRex.ARMUtils.UtilsArm.ShowMessageInformationOK("Были использованы баллы по программе Мое здоровье.\r\nВозврат по чеку может выполнить только пользователь\r\nс правами администратора.");
                        return true;
                    }
                }

                // Offline, tl stays null and isCALROREX stays false, so only the payment type can
                // set isGardelia below.
                TrustLetter tl = null;
                //ДЛС по чеку проверяется только в онлайне.
                if (ralraRex.ARMUtils.DBUtils.IsOnline)
                {
                    var trustLetterBl = new ralraRex.Discount2.Client.TrustLetter.New.Server.TrustLetterBl();
                    tl = trustLetterBl.Load(master.ID_CHEQUE_GLOBAL, false);
                    isCALROREX = new CHEQUE_BL().IsChequeByCalrorex(master.ID_CHEQUE_GLOBAL);
                }
                // Online, trust-letter payment is decided by whether a trust letter record loads
                // for the receipt. Offline, only the receipt's own payment type is used, because
                // the trust letter and CALROREX lookups run only online.
                isGardelia = AppConfigurator.IsGardeliaLic
                    &&
                    (ralraRex.ARMUtils.DBUtils.IsOnline ?
                    tl != null : master.CHEQUE_PAYMENT_TYPE == PaymentType.ByTrustLetter
                    );

                // Every refusal and prompt below reuses this single message variable.
                string message = string.Empty;
                bool isKiz = false;
                bool isKizAll = false;

                if (!AppConfigurator.IsGardeliaLic)
                {
                    // Если оплата с зачетом аванса - запрещаем в данный момент возвращать
                    if (master.CHEQUE_PAYMENTS.Any(cp => cp.SEPARATE_TYPE_ENUM == PaymentType.PrePayment))
                    {
                        message = @"Данный чек оплачен с зачетом предоплаты. Возврат по чеку  не возможен.";
                        UtilsArm.ShowMessageInformationOK(message);
                        return false;
                    }
                }
                // A prepayment receipt is checked whatever the licence. The prepayment-offset
                // refusal just above applies only without the Gardelia licence.
                if (master.HasPrepaymentItems())
                {// это чек-предоплата значит
                    // In offline mode a prepayment receipt is always refused here. Only the
                    // connected state goes on to the amount checks.
                    if (MultiServerBL.OnlineState == ralraRex.CommonEx.OnlineState.Disconnected)
                    {//сообщение, если оффлайн
                        message = @"Данный чек является чеком предоплаты. Его возврат доступен только в онлайн режиме.";
                        UtilsArm.ShowMessageInformationOK(message);
                        return false;
                    }
                    else
                    {//для онлайна продолжаем работу с обычной проверкой мкз и т.д.
                        // When all of the paid amount has been used elsewhere, the return is
                        // refused. For example, SUMM 500 with 500 used gives a refusal.
                        if (master.SumUsedAsPrepayment >= master.SUMM)
                        {
                            message = @"Данный чек является чеком предоплаты. Все его платежи уже пошли в оплату другого чека.";//сообщение для случая, если вся сумма уже ушла в оплату по других чеках
                            UtilsArm.ShowMessageInformationOK(message);
                            return false;
                        }

                        // The message is only informational: the flow goes on, and the later
                        // checks decide the outcome.
                        if (master.SumUsedAsPrepayment == 0 && master.CHEQUE_ITEMS.Count > 1)
                        {// это основной чек, но в нем товаров > 1, но при этом не использован в оплате других под-чеков
                            message = @"Данный чек является не использованным чеком предоплаты. Попозиционный возврат невозможен.";
                            UtilsArm.ShowMessageInformationOK(message);
                            //позволяем продолжить дальше, т.к. потом покажут установленное сообщение, что 
                            //уже использована или вернут текст message, что чек уже весь использован в оплату, т.е. возврат не возможен.
                        }
                        // An online prepayment receipt that gets this far starts out forced to a
                        // full refund.
                        partialRefundApplyable = true;
                    }
                }

                IsKiz(master, out isKiz, out isKizAll);

                // A receipt with at least one marked item is refused outright if any of the six
                // conditions hold. The first matching condition, in the order written, picks the
                // message. isMixedPayment also covers NonCash receipts, so those are refused here
                // too.
                if (isKiz)
                {
                    if (isMixedPayment || isGardelia || hasTrustLetter || isUsedSberBonus || isCALROREX || wasApplayed)
                    {
                        if (isMixedPayment)
                        {
                            message = "По чеку была произведена смешанная оплата.\r\nНевозможно произвести полный возврат из-за наличия в чеке маркированного товара.";
                        }
                        else if (isGardelia)
                        {
                            message = "По чеку была произведена оплата доверительным письмом.\r\nНевозможно произвести полный возврат из-за наличия в чеке маркированного товара.";
                        }
                        else if (hasTrustLetter)
                        {
                            message = "По чеку была произведена оплата доверительным письмом.\r\nНевозможно произвести полный возврат из-за наличия в чеке маркированного товара.";
                        }
                        else if (isUsedSberBonus)
                        {
                            message = "Были использованы баллы Спасибо от Сбербанка.\r\nНевозможно произвести полный возврат из-за наличия в чеке маркированного товара.";
                        }
                        else if (isCALROREX)
                        {
                            message = "Чек был отпущен по ДЛС.\r\nНевозможно произвести полный возврат из-за наличия в чеке маркированного товара.";
                        }
                        else if (wasApplayed)
                        {
                            message = "К чеку была применена программа лояльности «Моё здоровье».\r\nНевозможно произвести полный возврат из-за наличия в чеке маркированного товара.";
                        }
                        UtilsArm.ShowMessageInformationOK(message);

                        return false;
                    }

                }

                // A concession-prescription receipt is refused when its prescription can no longer
                // be modified. Otherwise the cashier must confirm, the series number goes to the
                // form, and a full refund is forced.
                if (master.IsLgotaRecipe)
                {
                    if (!LgotaRecipeManager.CanModifyRecipe(master.LGOTA_RECIPE_SERIA_NUMBER))
                    {
                        UtilsArm.ShowMessageInformationOK("Невозможно произвести возврат по льготному рецепту. Рецепт занесен в реестр.");
                        return false;
                    }

                    message = "По чеку была произведена продажа по льготному рецепту.\r\nВозможен только полный возврат товара.\r\nПродолжить операцию возврата?";
                    if (UtilsArm.ShowMessageQuestionYesNo(message) != DialogResult.Yes)
                        return true;
                    returnCheque.LgotaRecipeSeriaNumber = master.LGOTA_RECIPE_SERIA_NUMBER;
                    partialRefundApplyable = true;
                }

                // This comes after the online prepayment block, which has already set the flag
                // true. Here the flag is set false again only for a single item with quantity at
                // most 1, so one receipt can get both messages.
                if (master.HasPrepaymentItems() && master.SumUsedAsPrepayment > 0)//если использовали
                {
                    // The offered amount is SUMM minus the used part. For example, SUMM 1000 with
                    // 300 already used offers 700.
                    message = string.Format("Данный чек является чеком предоплаты. Часть его платежа уже пошла в оплату другого чека.\r\nВозможен только полный возврат на сумму {0}р.\r\nПродолжить операцию возврата?", master.SUMM - master.SumUsedAsPrepayment);
                    if (UtilsArm.ShowMessageQuestionYesNo(message) != DialogResult.Yes)
                        return true;
                    //необходим попозиционный
                    if (master.CHEQUE_ITEMS.Count == 1 && master.CHEQUE_ITEMS[0].QUANTITY <= 1)
                        partialRefundApplyable = false;
                    else partialRefundApplyable = true;
                }

                // The terminal reminder appears only for a pure NonCashOperation receipt that the
                // form will not refund through acquiring. Mixed receipts never get this prompt.
                if (master.CHEQUE_PAYMENT_TYPE == PaymentType.NonCashOperation && !returnCheque.AcquiringReturn)
                {
                    message = "По чеку была произведена безналичная оплата.\r\nНе забудьте сделать возврат по терминалу.\r\nПродолжить операцию возврата?";
                    if (UtilsArm.ShowMessageQuestionYesNo(message) != DialogResult.Yes)
                        return true;
                }

                // Reached only when a full refund is not yet forced. The first of the eight
                // conditions that holds asks for confirmation, and a yes forces a full refund.
                // When none hold, partial return stays allowed.
                if (!partialRefundApplyable)
                {
                    if (isMixedPayment)
                    {
                        message =
                            @"По чеку была произведена смешанная оплата.
Возможен только полный возврат товара.
Продолжить операцию возврата?";
                        // Both No and Cancel end the operation, because any answer other than Yes
                        // returns true.
                        if (UtilsArm.ShowMessageQuestionYesNoCancel(message) != DialogResult.Yes)
                            return true;
                        partialRefundApplyable = true;
                    }
                    else if (isGardelia)
                    {
                        message = @"По чеку была произведена оплата доверительным письмом.
Возможен только полный возврат товара.
Продолжить операцию возврата?";
                        if (UtilsArm.ShowMessageQuestionYesNoCancel(message) != DialogResult.Yes)
                            return true;
                        partialRefundApplyable = true;
                    }
                    else if (hasTrustLetter)
                    {
                        message = @"По чеку была произведена оплата доверительным письмом.
Возможен только полный возврат товара.
Продолжить операцию возврата?";
                        if (UtilsArm.ShowMessageQuestionYesNoCancel(message) != DialogResult.Yes)
                            return true;
                        partialRefundApplyable = true;
                    }
                    else if (isUsedSberBonus)
                    {
                        message = "Были использованы баллы Спасибо от Сбербанка.\r\nВозможен только полный возврат товара.\r\nПродолжить операцию возврата?";
                        if (UtilsArm.ShowMessageQuestionYesNo(message) != DialogResult.Yes)
                            return true;
                        partialRefundApplyable = true;
                    }
                    else if (isCALROREX)
                    {
                        message = "Чек был отпущен по ДЛС.\r\nВозможен только полный возврат товара.\r\nПродолжить операцию возврата?";
                        if (UtilsArm.ShowMessageQuestionYesNo(message) != DialogResult.Yes)
                            return true;
                        partialRefundApplyable = true;
                    }
                    else if (wasApplayed)
                    {
                        message = "К чеку была применена программа лояльности «Моё здоровье»\r\nВозможен только полный возврат товара.\r\nПродолжить операцию возврата?";
                        if (UtilsArm.ShowMessageQuestionYesNo(message) != DialogResult.Yes)
                            return true;
                        partialRefundApplyable = true;
                    }
                    else if (is_DISCOUNT_MOBILE)
                    {
                        message = "К чеку была применена программа лояльности «DiscountMobile»\r\nВозможен только полный возврат товара.\r\nПродолжить операцию возврата?";
                        if (UtilsArm.ShowMessageQuestionYesNo(message) != DialogResult.Yes)
                            return true;
                        partialRefundApplyable = true;
                    }
                    else if (is_LpDomestic)
                    {
                        message = "К чеку была применена программа лояльности «Аптечка»\r\nВозможен только полный возврат товара.\r\nПродолжить операцию возврата?";
                        if (UtilsArm.ShowMessageQuestionYesNo(message) != DialogResult.Yes)
                            return true;
                        partialRefundApplyable = true;
                    }
                }
                // The name is the reverse of its effect: true here means the form must do a full
                // refund.
                returnCheque.ForceFullRefund = partialRefundApplyable;

                // The list view closes only when the return form ends with OK. Either way, Enter
                // returns false.
                if (returnCheque.ShowDialog() == DialogResult.OK)
                {
                    this.View.Close();
                }
            }

            return false;
        }

        /// <summary>
        /// Both outputs stay false for a null receipt. isAll is computed only when isAny is true,
        /// so a receipt with no items gives false and false rather than the true that All returns
        /// on an empty set. For example, one marked item and one unmarked item give true and false.
        /// </summary>
        public static void IsKiz(CHEQUE cheque, out bool isAny, out bool isAll)
        {
            isAny = false;
            isAll = false;

            if (cheque == null)
                return;

            isAny = cheque.CHEQUE_ITEMS.Any(x => x.IS_KIZ);

            if (isAny)
                isAll = cheque.CHEQUE_ITEMS.All(x => x.IS_KIZ);

        }
        #endregion

        /// <summary>
        /// Raised by the return form. It refreshes the goods-of-the-day banner on the owning form,
        /// passing null for both arguments.
        /// </summary>
        void frm_UpdateGoodsDayEvent(object sender, EventArgs e)
        {
            if (FrmSaleCheque != null)
            {
                FrmSaleCheque.AddBannerGoodsDay(null, null);
            }
        }

        /// <summary>
        /// Counts and sums every receipt in MasterList. The average is skipped when the count is
        /// zero, so nothing is divided by zero. For example, receipts of 100, 200 and 300 give a
        /// count of 3, a sum of 600 and an average of 200.
        /// </summary>
        protected override void FillTotalInto()
        {
            decimal sum = 0;
            int count = 0;

            foreach (CHEQUE cheque in this.MasterList)
            {
                sum += cheque.SUMM;
                count++;
            }

            this.View.FillTotalInfo(count, sum, count != 0 ? sum / count : 0);
        }
    }
}

/*
 * Runs the payment and printing flow for the current sale cheque. A pre-print business event can
 * cancel the cheque or switch card payment off. The payments and the cash shift are then
 * validated, and the cheque goes either through a card terminal or through cash preparation. The
 * cheque is then fiscally printed with retries, bank slips are printed, and loyalty debits and
 * charges are settled. Loyalty changes are opened with BeginTransactionLp and closed with
 * CommitLp, and most failure handlers roll them back and delete the saved cheque. The replacement
 * grid is blocked around payment and printing and unblocked in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMCasher;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCommon;
using ralraRex.ARMCommon.Log;
using ralraRex.ARMPinpad;
using ralraRex.ARMUtils;
using ralraRex.KKMWrapper;
using ralraRex.Loyalty;
using ralraRex.ARMCasherNew.Forms;
using ralraRex.ARMCasherNew.View;

namespace ralraRex.ARMCasherNew.Presenter
{
    /// <summary>
    /// Главный Presenter приложения: управляет основной формой приложения,
    /// обрабатывает весь комплекс событий, так или иначе связанных с этой формой.
    /// </summary>
    public partial class MainPresenter : IDisposable
    {
        /// <summary>
        /// Returns true only when result has been set: for card payment when a terminal transaction
        /// succeeded, and for cash payment from the out parameter of ChequeManager.PrintCheque.
        /// Early validation exits and most handled errors return false. Some exceptions are
        /// rethrown to the caller. The loyalty handler for a wrong confirmation code, the
        /// empty-cheque handler and the print-cancel handler fall through to the closing steps and
        /// return whatever result holds.
        /// </summary>
        protected bool PrintCheque(PrintChequeRequestEventArgs e)
        {
            // The cheque is captured once. The provisor/deposit branch replaces
            // CurrentChequeInfo.Cheque but returns immediately, so everywhere else cheque and
            // CurrentChequeInfo.Cheque are the same object.
            CHEQUE cheque = this.CurrentChequeInfo.Cheque;
            var eventArgs = new ralraRex.ARMCasher.BusinessLogic.Events.ChequePrintingEventArgs(cheque, e.IsAcquiring);
            try
            {
                // Handlers may set Cancel or change payment data on the cheque. Any exception from
                // them is logged and rethrown before anything else happens.
                ralraRex.ARMCasher.BusinessLogicEvents.Instance.OnChequePrinting(eventArgs);

                // A fully prepaid cheque, for example SUMM 500 with SUM_PREPAYMENT 500, is forced
                // onto the cash path even if card payment was requested.
                if (cheque.CHEQUE_PAYMENT_TYPE == PaymentType.Prepayment &&
                    cheque.SUMM == cheque.SUM_PREPAYMENT)
                {
                    e.IsAcquiring = false; // если до изменения эквайринг был, но по event его отключили, то нужно чтоб все срабатывало как будто эквайринга не было
                }
            }
            catch (Exception ex)
            {
                ARMLogger.ErrorException("Ошибка обработки события OnChequePrinting", ex);
                throw;
            }
            // Cancellation is checked outside the try block, so it is not logged as an event
            // error. The exception leaves the method before the interface is blocked.
            if ( eventArgs.Cancel )
                throw new ralraRex.ARMUtils.ChequePrintCancelException( eventArgs.CancelMessage, true );
            if ( e.IsAcquiring )
            {
                // Card payment is refused without a message when the cheque is not an online
                // internet acquiring cheque and no acquiring option is enabled in the
                // configuration.
                if ( !cheque.IS_ONLINE_INTERNET_AQUIRING
                     && !AppConfigurator.EnableAcquiringSber
                     && !AppConfigurator.EnableAcquiringMKB
                     && !AppConfigurator.EnableAcquiringIngenico &&
                     !AppConfigurator.EnableAcquiringSberQR )
                    return false;

                if ( ProcessBonus() )
                    return false;

                // When existing payments already cover the total, for example SUMM 1000 and
                // payments 1000, the cashier must confirm. Yes clears all payments and the
                // received amount so that the whole sum goes to the card, and No aborts.
                if ( cheque.SUMM <= cheque.CHEQUE_PAYMENTS_SUM )
                    if ( MessageBox.Show( this.View, @"Указанная сумма платежей больше или равна стоимости покупки, Вы уверены, что хотите оплатить все эквайрингом? Все имеющиеся платежи будут обнулены.",
                             @"Внимание", MessageBoxButtons.YesNo ) == DialogResult.Yes )
                    {
                        cheque.ClearChequePayments();
                        cheque.Recive = 0;
                    }
                    else
                        return false;
                ARMLogger.Trace( "Оплата чека через эквайринг [GUID={0}]", cheque.ID_CHEQUE_GLOBAL );
                if ( !ArmRobotBL.CheckUnloadStateBeforePrint( cheque ) )
                    return false;

                // With mixed payment disabled, any active payment other than a card payment wipes
                // all payments and the received amount, so the cashier has to enter them again.
                if ( !AppConfigurator.EnableMixPayment && cheque.HAS_ACTIVE_NOT_CARD_PAYMENTS )
                {
					MessageBox.Show( @"Смешанные платежи невозможны." );
                    cheque.ClearChequePayments();
                    cheque.Recive = 0;
                    RefreshView( true );
                    return false;
                }

                // Deposit cheques skip unloading from the robot. If unloading fails, the cash
                // received and change fields on the form are cleared before aborting.
                if ( !e.IsDepositCheque && !new ArmUnloadRobotFunctor().UnloadAllFromRobot( this.CurrentChequeInfo.Cheque, PaymentType.Noncash, false ) )
                {
                    this.View.ClearCashReciveAndChange( this.CurrentChequeInfo.Cheque );
                    RefreshView( true );
                    return false;
                }
            }
            else
            {
                // This is the cash-path counterpart of the mixed-payment check, triggered by
                // active payments other than cash.
                if ( !AppConfigurator.EnableMixPayment && cheque.HAS_ACTIVE_NOT_CASH_PAYMENTS )
                {
                    MessageBox.Show( @"Смешанные платежи невозможны." );
                    cheque.ClearChequePayments();
                    cheque.Recive = 0;
                    RefreshView( true );
                    return false;
                }
                // Rejects partial cash: payments don't cover the sum and the received amount is
                // positive but below it. For example, SUMM 1000, payments 0 and Recive 600 shows
                // the error. Recive 0 passes this check.
                if ( this.CurrentChequeInfo.Cheque.CHEQUE_PAYMENTS_SUM < this.CurrentChequeInfo.Cheque.SUMM &&
                     this.CurrentChequeInfo.Cheque.Recive > 0 &&
                     this.CurrentChequeInfo.Cheque.Recive < this.CurrentChequeInfo.Cheque.SUMM )
                {
                    UtilsArm.ShowMessageExclamationOK( "Внесенная сумма меньше суммы чека.", "Ошибка" );
                    return false;
                }
                ARMLogger.Trace( "Печать чека за наличный расчет [GUID={0}]", this.CurrentChequeInfo.Cheque.ID_CHEQUE_GLOBAL );
                if ( !e.IsDepositCheque && !new ArmUnloadRobotFunctor().UnloadAllFromRobot( this.CurrentChequeInfo.Cheque, PaymentType.Cash,false ) )
                {
                    RefreshView( true );
                    return false;
                }
            }

            ARMLogger.Trace( "Проверка кассовой смены на необходимость закрытия." );

            string errorText;
            // The session date is always verified, but a negative code blocks payment only when
            // the fiscal register is enabled in the settings.
            int verifyCashSessionDateCode = ChequeManager.VerifyCashSessionDate(out errorText);
            if ((ralraRex.ARMCasher.BusinessLogic.AppConfigurator.KKMSettings.kkmEnable) 
                && (verifyCashSessionDateCode < 0))
            {
                MessageBox.Show(errorText, "Оплата невозможна", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }

            // The argument returned here is passed into every later ShiftF11Complete event, so
            // handlers can pair start with completion. Completion is raised on the card path's
            // exits and in the generic exception handler, not on cash success.
            var eventArg = ralraRex.ARMCasher.BusinessLogicEvents.Instance.OnShiftF11Start(new ralraRex.ARMCasher.BusinessLogic.Events.ShiftF11StartEvent(cheque));

            // A true return from ShowSales aborts the payment.
            var abortCheque = ShowSales(null);
            if ( abortCheque )
            {
                if (e.IsAcquiring)
                {
                    ralraRex.ARMCasher.BusinessLogicEvents.Instance.OnShiftF11Complete(new ralraRex.ARMCasher.BusinessLogic.Events.ShiftF11CompleteEvent(cheque, eventArg));
                }
                return false;
            }

            if ( e.IsAcquiring )
            {
                ArmSecurityManager.OperationPermitionValidation( ArmSecurityOperation.CreateCheque );

                // The empty-cheque exception is thrown outside the main try block, so it
                // propagates to the caller after the completion event.
                if ( cheque.CHEQUE_ITEMS == null || cheque.CHEQUE_ITEMS.Count == 0 )
                {
                    ralraRex.ARMCasher.BusinessLogicEvents.Instance.OnShiftF11Complete(new ralraRex.ARMCasher.BusinessLogic.Events.ShiftF11CompleteEvent(cheque, eventArg));
                    throw new EmptyChequeException();
                }

                BeforeChequePayment();
            
                // The payment type is Mixed when the cheque already carries any payment, otherwise
                // Noncash. It is used only for the confirmation form.
                PaymentType paymentType = cheque.CHEQUE_PAYMENTS.Any() ? PaymentType.Mixed : PaymentType.Noncash;

                if ( !AppConfigurator.AqcuiringPrintChequeExSettings.HideAskBeforePrintChequeForm )
                {
                    if (ChequeManager.AskBeforeChequePrint(cheque, paymentType) == false)
                    {
                        ralraRex.ARMCasher.BusinessLogicEvents.Instance.OnShiftF11Complete(new ralraRex.ARMCasher.BusinessLogic.Events.ShiftF11CompleteEvent(cheque, eventArg));
                        return false;
                    }
                }

                ARMLogger.Trace( "Проверка чека");
                ChequeManager.VerifyCheque( this.CurrentChequeInfo.Cheque, e.IsAcquiring );
                BusinessEventsLogger.Instance.SaveMessage( "Оплата картой" );
                ArmSecurityManager.OperationPermitionValidation( ArmSecurityOperation.CreateCheque );
                BusinessEventsLogger.Instance.SaveMessage( "Печать чека продажи" );
            }
            else
            {
                // On the cash path, payments are checked and then filled in automatically, except
                // in the provisor interface or for deposit cheques.
                CheckPayments();
                if ( !AppConfigurator.EnableProvisorInterface && !e.IsDepositCheque )
                {
                    AutoFillCashPayment();
                }
            }

            bool result = false;
            // discountProgramId stays Guid.Empty in this method and is passed as-is to
            // RemoveDiscountProgram in the handlers.
            Guid discountProgramId = Guid.Empty;
            ICardAuthorizeTransaction pinpadTransaction = null;
            PinpadType selectedPinpeadType = PinpadType.None;
            if ( e.IsAcquiring )
            {
                // PinpadType.None from the selection window means the cashier chose no terminal.
                // The saved cheque is deleted and nothing is blocked yet.
                selectedPinpeadType = new SelectAcquiringTypePresenter().ShowView( cheque );
                if ( selectedPinpeadType == PinpadType.None )
                {
                    DeleteSavedCheque( cheque );
                    return false;
                }
            }
            else if (AppConfigurator.EnableProvisorInterface || e.IsDepositCheque)
            {
                // Provisor and deposit cheques are printed by PrintDepositeCheque as a
                // single-cheque list. On success a fresh Armsale cheque replaces the current one
                // and discount cards are cleared; on failure only the payments are cleared. The
                // method always returns false here, so the end-cheque event and form reset below
                // don't run.
                var allCheques = new List<CHEQUE> {this.CurrentChequeInfo.Cheque};
                bool isProv = this.PrintDepositeCheque( allCheques, true );
                if ( isProv )
                {
                    this.CurrentChequeInfo.Cheque = ChequeManager.CreateCheque( ChequeType.Armsale );
                    CardTerminalSber.UseOnlyLikePaymentMeans = false;
                    this.CurrentChequeInfo.DiscountCardList.Clear();
                    this.RefreshView( true );
                }
                else
                {
                    CurrentChequeInfo.Cheque.ClearChequePayments();
                }

                return false;
            }
            else
            {
                if ( e.AskPrintCheque )
                {
                    ARMLogger.Trace( "Подтверждение печати чека." );
                    if ( !ChequeManager.AskBeforeChequePrint( this.CurrentChequeInfo.Cheque, false) )
                        return false;
                }
                ARMLogger.Trace("Проверка чека");
                ChequeManager.VerifyCheque( this.CurrentChequeInfo.Cheque, e.IsAcquiring );

                // The cash session is stamped on the cheque before the items are scanned for
                // expired goods.
                CashSessionManager.SetCashSessionToCheque( cheque );
                ArmSecurityManager.OperationPermitionValidation( ArmSecurityOperation.CreateCheque );
                foreach ( CHEQUE_ITEM chi in cheque.CHEQUE_ITEMS )
                {
                    // A BEST_BEFORE whose OLE date is 0 counts as unset. Only items whose date is
                    // at or before now raise the forbidden-goods event, and this loop itself
                    // doesn't stop the sale.
                    if (chi.BEST_BEFORE.ToOADate() != 0 && chi.BEST_BEFORE <= DateTime.Now)
                    {
                        ralraRex.ARMCasher.BusinessLogicEvents.Instance.OnForbiddenGoodsSale(this, new ralraRex.ARMCasher.BusinessLogic.Events.ForbiddenGoodsSaleEvent());
                    }
                }
            }

            try
            {
                // Blocking happens inside try, so the finally block unblocks the grid on every
                // exit from here, including early returns.
                BlockUserInterface();
                // The loyalty transaction opened here is committed only near the end of the try
                // block. The failure handlers undo it with LoyaltyProgsRollbackProceed.
                cheque.BeginTransactionLp();

                // The debit results are kept and handed to LoyaltyProgramsChargeProceed after
                // printing, so the charge step can work from what was debited.
                var lpDebetDict = LoyaltyProgramsDebetProceed();

                if ( e.IsAcquiring )
                {
                    if ( selectedPinpeadType == PinpadType.Sber )
                    {
                        ARMLogger.Trace( "Оплата через Сбербанк" );
                        try
                        {
                            // Adding goods is locked for the whole terminal session. The finally
                            // block releases the lock and reactivates the form even when the
                            // terminal throws.
                            this.IsGoodsAddingBlocked = true;
                            var message = new StringBuilder();
                            // Both branches send the same call to the terminal. GiveLife matters
                            // later, where it skips the Commit of the transaction.
                            if ( cheque.GiveLife )
                            {
                                var parameters = new ACQUIRING_PARAMS();
                                pinpadTransaction = CardTerminalSber.Print( cheque,
                                    ( arg1, arg2, arg3, arg4, arg5 ) => { }, message, parameters );
                                var str = message.ToString();
                                CashSessionManager.SetCashSessionToCheque( cheque );
                                // The new card payment covers only the remainder. For example,
                                // SUMM 1500 with 500 already paid adds a Noncash payment of 1000
                                // carrying the terminal's message text.
                                cheque.AddChequePayment( new CHEQUE_PAYMENT( cheque.SUMM - cheque.CHEQUE_PAYMENTS_SUM, PaymentType.Noncash, str,
                                    parameters ) );
                            }
                            else
                            {
                                var parameters = new ACQUIRING_PARAMS();
                                if ( ralraRex.ARMCommon.Config.AppConfigManager.IsDevelopment )
                                    System.Windows.Forms.MessageBox.Show("Сейчас будет произведена попытка оплаты по эквайрингу");
                                pinpadTransaction = CardTerminalSber.Print( cheque,
                                    ( arg1, arg2, arg3, arg4, arg5 ) => { }, message, parameters );
                                var str = message.ToString();
                                CashSessionManager.SetCashSessionToCheque( cheque );
                                cheque.AddChequePayment( new CHEQUE_PAYMENT( cheque.SUMM - cheque.CHEQUE_PAYMENTS_SUM, PaymentType.Noncash, str,
                                    parameters ) );
                            }
                            result = true;
                        }
                        finally
                        {
                            this.IsGoodsAddingBlocked = false;
                            this.View.Activate();
                        }
                    }
                    // Every other terminal the selection window offers (045's PinpadType) pays
                    // through CardTerminal.
                    else if (selectedPinpeadType == PinpadType.MKB ||
                             selectedPinpeadType == PinpadType.CreditEuropeBank ||
                             selectedPinpeadType == PinpadType.SberQR ||
                             selectedPinpeadType == PinpadType.SberQRMobile ||
                             selectedPinpeadType == PinpadType.TaltaTo ||
                             selectedPinpeadType == PinpadType.Ingenico ||
                             selectedPinpeadType == PinpadType.GardeliaInternetOrder)
                    {
                        pinpadTransaction = CardTerminal.Print(cheque, selectedPinpeadType, this.View);
                        // A null transaction means no card payment took place. Loyalty is rolled
                        // back, the discount is cancelled and the saved cheque is deleted before
                        // returning false; finally still unblocks the grid.
                        if (pinpadTransaction == null)
                        {
                            LoyaltyProgsRollbackProceed(cheque);
                            CancelLoyaltyDiscount();
                            DeleteSavedCheque(cheque);
                            return false;
                        }
                        else result = true;
                    }

                    // The card transaction is committed before fiscal printing starts. Cheques
                    // with GiveLife set are never committed here.
                    if ( pinpadTransaction != null && !cheque.GiveLife )
                    {
                        if ( ralraRex.ARMCommon.Config.AppConfigManager.IsDevelopment )
                            System.Windows.Forms.MessageBox.Show("Сейчас будет произведена попытка фиксации оплаты [Transaction.Commit]");
                        pinpadTransaction.Commit();
                        ARMLogger.Info("Транзакция оплаты картой подтверждена успешно");
                    }
                    customerDisplayManager.PrintDiscount(cheque);

                    ralraRex.ARMCasher.BusinessLogicEvents.Instance.OnShiftF11Complete(new ralraRex.ARMCasher.BusinessLogic.Events.ShiftF11CompleteEvent(cheque, eventArg));
                }

                ralraRex.ARMCasher.BusinessLogicEvents.Instance.OnChequeFiscalPrinting(this, new ralraRex.ARMCasher.BusinessLogic.Events.ChequeFiscalPrintingEventArgs(cheque));

                // Fiscal printing is skipped entirely when the terminal reports that the cheque
                // was already printed online.
                var needContinue = pinpadTransaction == null || !pinpadTransaction.PrintedOnline;
                decimal currentKKMSum = 0.0m;
                while ( needContinue )
                {
                    try
                    {
                        // The sales sum is snapshotted before each attempt and handed to the error
                        // handler together with the transaction.
                        currentKKMSum = this.SalesSum;
                        ARMLogger.Info(string.Format("currentKKMSum = {0}", currentKKMSum));
                        if ( e.IsAcquiring  )
                        {
                            if (ralraRex.ARMCommon.Config.AppConfigManager.IsDevelopment)
                                System.Windows.Forms.MessageBox.Show("Сейчас будет произведена попытка печати фискального чека");
                            // Card cheques don't update result, which is already true from the
                            // terminal. Cash cheques take result from the print call's out
                            // parameter. break leaves the loop after the first successful print.
                            ChequeManager.PrintCheque( cheque, false );
                        }
                        else
                            ChequeManager.PrintCheque( this.CurrentChequeInfo.Cheque, true, this.FindBonusCard() != null, out result );
                        break;
                    }
                    catch ( ChequePrintException cpe )
                    {
                        // Both print and save failures go to the same handler, whose return value
                        // decides whether to retry. When it returns false, the loop ends and the
                        // method carries on with the steps below.
                        needContinue = WorkPrintChequeException(cpe, cheque, pinpadTransaction, currentKKMSum);
                    }
                    catch ( SavingChequeException sce )
                    {
                        needContinue = WorkPrintChequeException(sce, cheque, pinpadTransaction, currentKKMSum);
                    }
                    ARMLogger.Info(string.Format("needContinue = {0}", needContinue));
                }

                // Under the IsGardeliaLic licence, the message keeps the default colour instead of
                // green.
                var green = AppConfigurator.IsGardeliaLic ? default(Color) : Color.Green;
                var eCheckSent = false;
                // An online-printed transaction is verified, marked AllowSend and post-processed
                // here. eCheckSent stops the online-cheque message below from being shown a second
                // time.
                if ( pinpadTransaction != null && pinpadTransaction.PrintedOnline )
                {
                    ChequeManager.VerifyCheque( cheque, true );
                    cheque.DOCUMENT_STATE_ENUM = DocumentState.AllowSend;
                    ChequeManager.ChequePostProcess( cheque );
                    PoorVisionMessageBox.Show( "Операция завершена, электронный чек продажи отправлен клиенту, просьба передать товар", "Отправка электронного чека", this.View, false, green, true );
                    eCheckSent = true;
                }
                if ( cheque.IS_ONLINE.HasValue )
                    if ( cheque.IS_ONLINE.Value && !eCheckSent )
                        PoorVisionMessageBox.Show( "Операция завершена, электронный чек продажи отправлен клиенту, просьба передать товар", "Отправка электронного чека", this.View, false, green, true );
               
                if ( e.IsAcquiring )
                {
                    // Bank slips are printed only for cheques not flagged online. A transaction
                    // printed online also gets the trace message below.
                    if (pinpadTransaction != null && pinpadTransaction.Slips != null)
                    {
                        if (!cheque.IS_ONLINE.HasValue
                            || !cheque.IS_ONLINE.Value)
                        {
                            foreach (var slip in pinpadTransaction.Slips)
                            {
                                ARMLogger.Trace("Печать банковского слипа: {0}", slip);
                                ChequeManager.PrintSlip(slip, false);
                                ARMLogger.Trace(slip);
                            }
                        }
                    }

                    if ( pinpadTransaction != null && pinpadTransaction.PrintedOnline)
                    {
                        ARMLogger.Trace("Печать банковских слипов не производилась, так как чек был отправлен на электронную почту (PrintedOnline)");
                    }
                }
                // These resets apply only to cash cheques.
                if ( !e.IsAcquiring )
                {
                    CardTerminalSber.UseOnlyLikePaymentMeans = false;
                    ClearCategoricalGroupInformation();
                }

                ralraRex.ARMCasher.Loyalty.LoyaltyProgManager.SendChequeToSailPlayAsync(cheque);

                // Charging runs after the cheque has been sent. It receives the debit dictionary
                // from before payment and whether the cheque is flagged online.
                LoyaltyProgramsChargeProceed(lpDebetDict, cheque.IS_ONLINE.HasValue && cheque.IS_ONLINE.Value);

                // The loyalty transaction is committed only after printing, slips and charging
                // have all succeeded.
                CurrentChequeInfo.Cheque.CommitLp();
                View.DisplaySkipProfitPromotion(CurrentChequeInfo.Cheque);
                View.HideLoyaltyMessages();
            }
            catch ( ralraRex.ARMCasher.Loyalty.LoyaltyException lpException )
            {
                ARMLogger.Error(lpException.Message);
                ARMLogger.Error(lpException.ToString());
                // Either pattern in the inner exception's message marks a missing or wrong
                // confirmation code. Any other loyalty error goes to WorkLoyaltyException and is
                // rethrown.
                var regexes = new[]
                                  {
                                      @"<errorMessage>Код подтверждения "".+"" не найден</errorMessage>",
                                      "<errorMessage>Необходимо передать код подтверждения"
                                  }.Select(x => new Regex(x)).ToArray();
                if ( !regexes.Any( x => x.IsMatch( lpException.InnerException.Message ) ) )
                {
                    WorkLoyaltyException(lpException);
                    throw lpException;
                }
                // For a wrong code, the discount is cancelled and the saved cheque deleted. The
                // method then falls through to the closing steps instead of returning.
                CancelLoyaltyDiscount();
                DeleteSavedCheque(cheque);
                PoorVisionMessageBox.Show("Неверный код авторизации!", String.Format("Ошибка при списании баллов \"{0}\"", lpException.LoyaltyProgram.Name), View);
            }
            catch (GoodsAccessibleException gaex)
            {
                // A goods-availability failure cleans up the discount and the saved cheque, then
                // propagates to the caller.
                this.CancelLoyaltyDiscount();
                this.DeleteSavedCheque(cheque);
                throw gaex;
            }
            catch ( ChequePrintException cpe )
            {
                //обработка ошибки печати фискального чека
                CancelLoyaltyDiscount();
                // This handler catches print failures thrown outside the retry loop or by its
                // handler. It cleans up the same way and rethrows.
                DeleteSavedCheque(cheque);
                throw cpe;
            }
            catch ( AquiringOperationCanceledException aoce )
            {
                //обработка отмены оплаты картой
                ARMLogger.Error( aoce.Message );
                // Card cancellation rolls back loyalty and deletes the saved cheque but does not
                // cancel the loyalty discount.
                LoyaltyProgsRollbackProceed( cheque );
                DeleteSavedCheque( cheque );
                UtilsArm.ShowMessageExclamationOK( aoce.Message, "Оплата отменена" );
                return false;
            }
            catch ( NotCriticalCardException ncce )
            {
                ARMLogger.Error(ncce.Message);
                ARMLogger.Error(ncce.ToString());
                // A non-critical card error undoes everything: loyalty, discount, saved cheque and
                // discount program. It then recalculates the cheque so the cashier can retry
                // printing.
                LoyaltyProgsRollbackProceed(cheque);
                CancelLoyaltyDiscount();
                DeleteSavedCheque(cheque);
                RemoveDiscountProgram(cheque, discountProgramId);
                cheque.CalculateFields();
                MessageBox.Show(ncce.Message + "\r\nПопробуйте напечатать чек еще раз", "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Error );
                RefreshView( true );
                return false;
            }
            catch ( InvalidPathException ipe )
            {
                ARMLogger.Error( ipe.Message );
                ARMLogger.Error( ipe.ToString() );
                LoyaltyProgsRollbackProceed( cheque );
                RemoveDiscountProgram( cheque, discountProgramId );
                DeleteSavedCheque( cheque );
                UtilsArm.ShowMessageExclamationOK( ipe.Message, "Ошибка" );
                return false;
            }
            catch ( EmptyChequeException ece )
            {
                // Empty cheques detected inside the try block are only logged and shown. The
                // method then continues to the closing steps.
                ARMLogger.Error(ece.Message);
                ARMLogger.Error(ece.ToString());
                ralraRex.ARMUtils.ExceptionManager.ShowException( ece );
            }
            catch ( ChequePrintCancelException ecpe )
            {
                ARMLogger.Error( ecpe.Message );
                ARMLogger.Error( ecpe.ToString() );
                CancelLoyaltyDiscount();
                LoyaltyProgsRollbackProceed( cheque );
                // After undoing the discount and loyalty, the cheque is shown as faulty and
                // execution falls through rather than returning.
                this.ShowFaultyCheque( true );
            }
            catch ( Exception ex )
            {
                ARMLogger.Error( ex.Message );
                ARMLogger.Error( ex.ToString() );
                RemoveDiscountProgram( cheque, discountProgramId );
                // Loyalty is rolled back only if payment hasn't succeeded. A card payment that
                // went through before a later crash keeps its loyalty changes. The method still
                // returns false either way.
                if ( !result )
                {
                    LoyaltyProgsRollbackProceed( cheque );
                    CancelLoyaltyDiscount();
                }
                ralraRex.ARMCasher.BusinessLogicEvents.Instance.OnShiftF11Complete(new ralraRex.ARMCasher.BusinessLogic.Events.ShiftF11CompleteEvent(cheque, eventArg));
                this.ShowFaultyCheque( true );
                // ClearArmReserve resets the form for the failed cheque, in contrast to the
                // NotClearArmReserve reset after success below.
                this.ViewPostInit( FrmSaleCheque.FormPostInitParam.ClearArmReserve, false, true, result );   //отмена текущего продаваемого чека в случае ошибки
                return false;
            }
            finally
            {
                UnblockUserInterface();
                // The driver's end text is reset after every attempt, whether it succeeded or
                // failed, whenever register settings exist.
                if (AppConfigurator.KKMSettings != null)
                {
                    KkmWrapper.SetDriverEndText(AppConfigurator.KKMSettings.EndText);
                }
            }

            // This is reached on success and from the handlers that fall through without
            // returning.
            ralraRex.ARMCasher.BusinessLogicEvents.Instance.OnEndCheque(this, new ralraRex.ARMCasher.BusinessLogic.Events.EndChequeEvent(this.CurrentChequeInfo.Cheque));

            customerDisplayManager.ShowChequeTotal(this.CurrentChequeInfo.Cheque, this.View.SecondDisplayItemsShow, View.PromotionList, null, null);

            // The form reset, secondary screen clearing and removal of personal additions happen
            // only on success.
            if (result)
            {
                this.ViewPostInit(FrmSaleCheque.FormPostInitParam.NotClearArmReserve, false, true, result);   //обновляем форму, отмена текущего продаваемого чека
                customerDisplayManager.ClearSecondaryScreen();
                ralraRex.ARMBusinessLogic.Promotion.ClearPersonalAdditions();
            }

            if (AppConfigurator.EnableLSPoint)
            {
                ralraRex.ARMCasher.LSPoint.Worker.LSPointWorker.Instance.Reset();
            }

            try
            {
                // A failure here is only logged, so it cannot change the value returned to the
                // caller.
                View.UpdateDigitalChequeInfo( new RefreshMainViewEventArgs( CurrentChequeInfo ) );
            }
            catch (Exception ex)
            {
                ARMLogger.Error("Не удалось обновить информацию об электронном чеке или расхождение сумм.");
                ARMLogger.Error(ex.ToString());
            }
            return result;
        }

        /// <summary>
        /// Adds the text of the cheque carried by the fiscal-printing event arguments.
        /// </summary>
        private void ChequeFiscalPrinting(object sender, ralraRex.ARMCasher.BusinessLogic.Events.ChequeFiscalPrintingEventArgs e)
        {
            AppendChequeText(e.Cheque);
        }

        /// <summary>
        /// Locks the form's replacement grid while payment and printing run; UnblockUserInterface
        /// releases it in the finally block.
        /// </summary>
        private void BlockUserInterface()
        {
            View.BlockReplacementGrid();
        }
        private void UnblockUserInterface()
        {
            View.UnBlockReplacementGrid();
        }
    }
}

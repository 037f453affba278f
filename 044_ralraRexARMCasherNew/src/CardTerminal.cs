/*
 * Drives card and QR payment terminals for the till. Each operation picks a pinpad implementation
 * for the given PinpadType through GetPinpadInstance, calls it, and sends any text the terminal
 * returns to the non-fiscal printer and the trace log. Print charges the unpaid remainder of a
 * cheque, attaches a card payment and writes an acquiring log record; if that bookkeeping fails
 * after the charge, it aborts the terminal operation and rethrows. The refund paths look up the
 * sale's acquiring parameters from its card payment for the same provider, then rebuild the refund
 * cheque's card payment from the terminal's transaction. A new pinpad object is created on every
 * call; the only state shared between calls is the acquiring log business object.
 */
using System.Windows.Forms;
using ralraRex.ARMCacheManager;
using ralraRex.ARMCasher;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCommon;
using ralraRex.ARMCommon.Log;
using ralraRex.ARMPinpad;
using System;
using System.Linq;
using ralraRex.ARMCasher.BusinessLogic.Events;
using ralraRex.ARMPinpad.MKB;
using ralraRex.ARMPinpad.Ingenico;
using ralraRex.ARMPinpadCreditEuropeBank;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMBusinessLogic.Interfaces;
using ralraRex.ARMCasherNew;
using ralraRex.MetaData.Client;

namespace ralraRex.ARMCasherNew
{
    internal partial class CardTerminal
    {
        /// <summary>
        /// Shared by Print and SaveSaleChequeToAcquiringLog to save ACQUIRING_LOG records.
        /// </summary>
        private static readonly ACQUIRING_LOG_BL AcquiringLogBl = new ACQUIRING_LOG_BL();

        /// <summary>
        /// Same as the overload below, with no owner window for the busy dialog.
        /// </summary>
        internal static ICardAuthorizeTransaction Print(CHEQUE cheque, PinpadType type)
        {
            return Print(cheque, type, null);
        }



        /// <summary>
        /// Returns the transaction only when it was approved, and null when the terminal reported
        /// it cancelled or returned nothing. When the pinpad implements IBusyMessage, the charge
        /// runs in the busy form's Worker.DoWork handler while the modal dialog is shown. Otherwise
        /// it runs directly on the calling thread.
        /// </summary>
        internal static ICardAuthorizeTransaction Print(CHEQUE cheque, PinpadType type, IWin32Window parent)
        {

            ARMLogger.Trace(String.Format("CardTerminal.Print, PinpadType: {0}", type));

            var pinpad = GetPinpadInstance(type);
            
            // Only the part not yet covered by earlier payments is charged. For example, SUMM 1500
            // with CHEQUE_PAYMENTS_SUM 500 charges 1000.
            decimal sum = cheque.SUMM - cheque.CHEQUE_PAYMENTS_SUM;
            ICardAuthorizeTransaction trx = null;

            var busyMessage = pinpad as IBusyMessage;
            if (busyMessage != null)
            {
                using (var fb = new FrmTerminalBusy(busyMessage))
                {
                    Exception exception = null;
                    fb.Text = "Производится оплата";
                    // The handler stores any exception instead of letting it escape, so that it
                    // can be examined after ShowDialog returns.
                    fb.Worker.DoWork += delegate
                    {
                        try
                        {
                            trx = pinpad.Charge(sum, cheque);
                        }
                        catch (Exception ex)
                        {
                            exception = ex;
                        }
                    };
                    // и затем отобразим её
                    fb.ShowDialog(parent);
                    // On the busy-dialog path, a null result or a stored exception becomes an
                    // AquiringOperationCanceledException wrapping the original. So the null branch
                    // below is reached only on the direct path.
                    if (exception != null || trx == null)
                    {
                        var msg = exception == null ? "Неизвестная ошибка" : exception.Message;
                        throw new AquiringOperationCanceledException(string.Format("Оплата отменена: {0}", msg), exception);
                    }


                }
            }
            else
            {
                trx = pinpad.Charge(sum, cheque);
            }


            // A null transaction is handled by calling Abort for the cheque. Any text Abort
            // returns is logged and printed, and Print then returns null.
            if (trx == null)
            {
                ARMLogger.Trace("MKB.Charge отработал, но вернул null, будет вызыван метод MKB.Abort");
                var result = pinpad.Abort(cheque.ID_CHEQUE_GLOBAL, 0);
                if (!string.IsNullOrEmpty(result))
                {
                    ARMLogger.Trace(result);
                    ChequeManager.PrintNonFiscalDoc(result);
                }
            }
            else if (trx != null && !trx.IsCancelled)
            {
                try
                {
                    // The object returned by the start event is handed to the completion event
                    // raised after the log is saved.
                    var cardTerminaPrintStartEvent = ARMCasher.BusinessLogicEvents.Instance.OnCardTerminalPrintStart(new CardTerminalPrintStartEvent(cheque));
                    ARMLogger.Trace("Начинается печать слип-чеков");
                    // Earlier payments are kept and a card payment of the charged sum is added.
                    var cheque_payment = new CHEQUE_PAYMENT
                        (
                            sum,
                            PaymentType.CardPayment,
                            trx.PAN,
                            AcquiringHelper.GetAcquiringParams(trx),
                            trx.Details,
                            Enum.GetName(typeof(PinpadType), trx.AcquiringType)
                        );
                    cheque.AddChequePayment(cheque_payment);

                    ARMLogger.Trace("Будет вызван метод печати фискального чека");
                    // This record is built after AddChequePayment, so SUM_CARD is read from the
                    // cheque with the new payment attached. AMOUNT is that sum times 100; for
                    // example, 1000.50 gives 100050.
                    var acquiring_log = new ACQUIRING_LOG(type)
                    {
                        ID_CHEQUE_GLOBAL = cheque.ID_CHEQUE_GLOBAL,
                        QUERY_DATE = DateTime.Now,
                        AUTHCODE = trx.AuthorizationCode,
                        STATE = 1,
                        AMOUNT = cheque.SUM_CARD * 100,
                        CHEQUE_SUM = cheque.SUMM,
                        TTYPE = (byte)PaymentType.CardPayment,
                        USER_LOGIN = SecurityContextEx.USER_NAME,
                        KKM_CHEQUE_NUMBER = (int)cheque.KKM_CHEQUE_NUMBER
                    };

                    ARMLogger.Trace("Информация о транзакции по эквайрингу будет записана в лог");

                    AcquiringLogBl.Save(acquiring_log);
                    ARMCasher.BusinessLogicEvents.Instance.OnCardTerminalPrintComplete(new CardTerminalPrintCompleteEvent(cheque, cardTerminaPrintStartEvent));
                }
                catch (Exception ex)
                {
                    // A failure anywhere in recording the payment, the log or the events after an
                    // approved charge aborts the terminal operation for this cheque. Any returned
                    // text is printed twice and logged, and the exception is rethrown, so the
                    // caller gets the error rather than the transaction.
                    ARMLogger.Error(ex.Message);
                    ARMLogger.Error(ex.ToString());
                    var result = pinpad.Abort(cheque.ID_CHEQUE_GLOBAL, 0);
                    if (!String.IsNullOrEmpty(result))
                    {
                        ChequeManager.PrintNonFiscalDoc(result);
                        ChequeManager.PrintNonFiscalDoc(result);
                        ARMLogger.Trace(result);
                    }
                    throw;
                }
            }

            // A cancelled transaction is reported to the caller as null, the same as a missing
            // one.
            if (trx != null && trx.IsCancelled == true)
            {
                return null;
            }
            else
            {
                return trx;
            }

        }
        
        /// <summary>
        /// Writes the same acquiring log record that Print writes after a charge, but takes the
        /// authorization code as an argument instead of reading it from a transaction.
        /// </summary>
        public static void SaveSaleChequeToAcquiringLog(CHEQUE cheque, PinpadType pinpadType, string authCode)
        {
            var acquiring_log = new ACQUIRING_LOG(pinpadType)
            {
                ID_CHEQUE_GLOBAL = cheque.ID_CHEQUE_GLOBAL,
                QUERY_DATE = DateTime.Now,
                AUTHCODE = authCode,
                STATE = 1,
                AMOUNT = cheque.SUM_CARD * 100,
                CHEQUE_SUM = cheque.SUMM,
                TTYPE = (byte)PaymentType.CardPayment,
                USER_LOGIN = SecurityContextEx.USER_NAME,
                KKM_CHEQUE_NUMBER = (int)cheque.KKM_CHEQUE_NUMBER
            };

            AcquiringLogBl.Save(acquiring_log);
        }

        /// <summary>
        /// Maps a terminal type to a new implementation. The two Sber QR variants and the
        /// internet-order type take the cash register id from configuration. Any type not listed
        /// raises NotImplementedException.
        /// </summary>
        private static IPinpad GetPinpadInstance(PinpadType type)
        {
            IPinpad pinpad = null;
            switch (type)
            {
                case PinpadType.Sber:
                    pinpad = new PinpadSber();
                    break;

                case PinpadType.MKB:
                    pinpad = new PinpadMKB();
                    break;

                case PinpadType.Ingenico:
                    pinpad = new PinpadIngenico();
                    break;

                case PinpadType.CreditEuropeBank:
                    pinpad = new PinpadCreditEuropeBank();
                    break;

                case PinpadType.SberQR:
                    pinpad = new ralraRex.ARMPinpad.SberbankQR.PinpadSberbankQR(ralraRex.ARMCasher.BusinessLogic.AppConfigurator.AcquiringSberbankQRSettings, ralraRex.ARMCommon.Config.AppConfigManager.IdCashRegister);
                    break;

                case PinpadType.SberQRMobile:
                    pinpad = new ralraRex.ARMPinpad.SberbankQRMobile.PinpadSberbankQRMobile(
                        ralraRex.ARMCasher.BusinessLogic.AppConfigurator.AcquiringSberbankQRSettings, ralraRex.ARMCommon.Config.AppConfigManager.IdCashRegister);
                    break;
                case PinpadType.TaltaTo:
                    pinpad = new ralraRex.ARMPinpad.TaltaTo.PinpadTaltaTo();
                    break;

                case PinpadType.GardeliaInternetOrder:
                    pinpad = new ralraRex.ARMPinpadInternetOrder.PinpadGardeliaInternetOrder(ralraRex.ARMCommon.Config.AppConfigManager.IdCashRegister);
                    break;

                default:
                    throw new NotImplementedException("Неподдерживаемый тип пинпада.");
            }

            return pinpad;
        }

        /// <summary>
        /// Runs the terminal's end-of-day closing for the given cash session, then logs and prints
        /// any returned report.
        /// </summary>
        internal static void CloseDay(PinpadType type, Guid idCashSessionGlobal)
        {
            var pinpad = GetPinpadInstance(type);
            string result = pinpad.CloseDay(idCashSessionGlobal);
            if (!String.IsNullOrEmpty(result))
            {
                ARMLogger.Trace(result);
                ChequeManager.PrintNonFiscalDoc(result);
            }
        }

        internal static void CloseDay(PinpadType type)
        {
            var pinpad = GetPinpadInstance(type);
            string result = pinpad.CloseDay();
            if (!String.IsNullOrEmpty(result))
            {
                ARMLogger.Trace(result);
                ChequeManager.PrintNonFiscalDoc(result);
            }
        }

        /// <summary>
        /// возвращает информацию о транзакции
        /// </summary>
        private static ACQUIRING_PARAMS GetAcquiringParams(CHEQUE cheque, PinpadType pinpadType)
        {
            // Selects card payments whose acquiring parameters name this terminal type as
            // PROVIDER. When several match, the first is used; when none does, it throws.
            var cheque_payment = cheque.CHEQUE_PAYMENTS.Where(cp => cp.AcquiringParams != null && cp.AcquiringParams.PROVIDER == (int)pinpadType).ToArray();
            if (!cheque_payment.Any())
            {
                ARMLogger.Trace("Платёж чека не содержит информацию о транзакции эквайринга. Пинпад: " + pinpadType);
                throw new Exception("Не удалось получить информацию о транзакции эквайринга");
            }

            var log = cheque_payment.First();

            ARMLogger.Trace(String.Format("Номер карты продажи: {0}", log.CARD_NUMBER));

            return log.AcquiringParams;
        }

        /// <summary>
        /// The sale cheque must carry acquiring parameters for this terminal type, or
        /// GetAcquiringParams throws before the terminal is contacted. On success, each slip is
        /// printed twice. The return cheque's payments are then replaced by one card payment for
        /// its full SUMM, and the cheque is printed with ChequeManager.PrintCheque.
        /// </summary>
        internal static void PrintReturn(CHEQUE saleCheque, CHEQUE returnCheque, PinpadType pinpadType)
        {
            var acquiringParams = GetAcquiringParams(saleCheque, pinpadType);

            var pinpad = GetPinpadInstance(pinpadType);
            var trx = pinpad.Refund(returnCheque.SUMM, returnCheque, saleCheque, acquiringParams);

            if (trx != null && trx.Slips != null && trx.Slips.Count > 0 && trx.IsCancelled == false)
            {
                foreach (var item in trx.Slips)
                {
                    ChequeManager.PrintNonFiscalDoc(item);
                    ChequeManager.PrintNonFiscalDoc(item);
                }

                returnCheque.ClearChequePayments();
                {
                    var cheque_payment = new CHEQUE_PAYMENT
                        (
                            returnCheque.SUMM,
                            PaymentType.CardPayment,
                            trx.PAN,
                            AcquiringHelper.GetAcquiringParams(trx),
                            trx.Details,
                            Enum.GetName(typeof(PinpadType), trx.AcquiringType)
                        );
                    returnCheque.AddChequePayment(cheque_payment);

                    ChequeManager.PrintCheque(returnCheque, false);
                }
            }

            // When the terminal delivered the receipt electronically, the cashier is shown a
            // message box saying so.
            if (trx != null && trx.PrintedOnline)
            {
                MessageBox.Show("Операция завершена, электронный чек возврата отправлен клиенту, просьба забрать товар");
            }

            // The refund counts as failed when there is no transaction, it was cancelled, or it
            // produced neither slips nor an online receipt. The exception carries the terminal's
            // message, or a fixed text when trx is null.
            if (trx == null || trx.IsCancelled || ((trx.Slips == null || trx.Slips.Count == 0) && !trx.PrintedOnline))
            {
                throw new AquiringOperationCanceledException(trx == null ? "Возврат отменён" : trx.Message);
            }
        }

        /// <summary>
        /// метод выполняет возврат денежных средтсв в пинпад
        /// и производит печать слипов
        /// </summary>
        internal static ICardAuthorizeTransaction RefundMoney(decimal sum, PinpadType pinpadType, CHEQUE baseCheque, CHEQUE cheque)
        {
            ACQUIRING_PARAMS acquiringParamsSale = null;
            try
            {
                acquiringParamsSale = GetAcquiringParams(baseCheque, pinpadType);
            }
            catch (Exception)
            {
                // A missing sale acquiring record is tolerated only for Sber, which is then
                // refunded with null parameters; every other type rethrows.
                if (pinpadType != PinpadType.Sber)
                    throw;
            }
            
            var pinpad = GetPinpadInstance(pinpadType);
            var trx = pinpad.Refund(sum, cheque, baseCheque, acquiringParamsSale);
            ARMLogger.Trace(string.Format("Чек напечатан во внешнем сервисе: {0}", trx.PrintedOnline ? "Да" : "Нет"));

            // All card payments already on the refund cheque are collected into a list first, then
            // removed one by one, before one payment for the refunded sum is added.
            var cheque_payments = cheque.CHEQUE_PAYMENTS.Where(cp => cp.SEPARATE_TYPE_ENUM == PaymentType.CardPayment).ToList();

            foreach (var cheque_payment in cheque_payments)
            {
                cheque.RemoveChequePayment(cheque_payment);
            }

            {
                var cheque_payment = new CHEQUE_PAYMENT
                    (
                        sum,
                        PaymentType.CardPayment,
                        trx.PAN,
                        AcquiringHelper.GetAcquiringParams(trx),
                        trx.Details,
                        Enum.GetName(typeof(PinpadType), trx.AcquiringType)
                    );
                // The payment is added before the cancellation check, so a cancelled refund still
                // leaves this card payment on the cheque when the exception is thrown.
                cheque.AddChequePayment(cheque_payment);

                if (trx != null && trx.IsCancelled)
                {
                    throw new AquiringOperationCanceledException(trx.Message);
                }

                // The refund is recorded as a transaction event against the base cheque's id, with
                // the acquiring-refund operation type.
                ralraRex.ARMCasher.BusinessLogicEvents.Instance.OnChequeTransaction
                (
                    typeof(CardTerminal), 
                    new ChequeTransactionEvent(baseCheque.ID_CHEQUE_GLOBAL, typeof(CardTerminal).Name, ChequeTransactionBl.OperTypeAcquiringRefund)
                );

                // Slips are printed once each here, whereas PrintReturn prints two copies.
                if (trx.Slips != null && trx.Slips.Count > 0)
                {
                    foreach (var slip in trx.Slips)
                    {
                        ChequeManager.PrintNonFiscalDoc(slip);
                        ARMLogger.Trace(slip);
                    }
                }
                return trx;
            }
        }

        /// <summary>
        /// Runs the terminal's service function and prints and logs each non-empty text it returns.
        /// A null or empty list prints nothing.
        /// </summary>
        internal static void Service(PinpadType type)
        {
            IPinpad pinpad = GetPinpadInstance(type);
            var outputs = pinpad.Service();
            if (outputs != null && outputs.Count > 0)
            {
                foreach (var output in outputs)
                {
                    if (!string.IsNullOrEmpty(output))
                    {
                        ChequeManager.PrintNonFiscalDoc(output);
                        ARMLogger.Trace(output);
                    }
                }
            }
        }

        /// <summary>
        /// Prints and logs the terminal's short report when it returns any text.
        /// </summary>
        internal static void PrintShortReport(PinpadType type)
        {
            IPinpad pinpad = GetPinpadInstance(type);
            string result = pinpad.ShortReport();
            if (!String.IsNullOrEmpty(result))
            {
                ChequeManager.PrintNonFiscalDoc(result);
                ARMLogger.Trace(result);
            }
        }
    }
}

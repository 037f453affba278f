/*
 * Drives an Ingenico card terminal through the ARCCOMLib COM connector on behalf of the cashier
 * workstation's pinpad interface. Each operation creates a fresh connector and fills an input
 * packet with an operation code; money operations also get an amount in minor units and currency
 * 643. The packet is exchanged using the shared static Timeout. The host response code is then
 * passed to CheckArcusAnswer, which turns every non-success code into a typed exception. Approved
 * charges and refunds come back as IngenicoCardAuthorizeTransaction objects holding the terminal
 * slip, and their Rollback calls back into Abort here; reports and day closing return the slip
 * text directly.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;

using ARCCOMLib;

using ralraRex.ARMCommon.Config;
using ralraRex.ARMCommon.Log;

using ralraRex.ARMUtils;
using System.Threading;
using ralraRex.ARMSysMessage;

namespace ralraRex.ARMPinpad.Ingenico
{
    /// <summary>
    /// коды типов операций Плата/Возврат/Отмена последней операции
    /// </summary>
    enum OperationCodes
    {
        /// <summary>
        /// These numbers are sent unchanged in SAPacketObj.OperationCode, so they must match the
        /// terminal's own operation codes and cannot be renumbered.
        /// </summary>
        Charge = 1,             // "Плата"
        Refund = 3,             // "Возврат"
        CancelLastPurchase = 2, // "Отмена последней операции"  Процедура аннулирования последней успешной операции на торговой точке. 
        CloseDay = 12,          // "Закрытие дня"
        PrintOperationsJournal = 7,  // "Печать журнала операций"  Процедура вызова меню печати. 
        ShortReport = 8,          // "Короткий отчет"
        CashierMenu = 98          // "Меню кассира" Процедура включает печать на принтере ФР краткого отчета, сеанс операции с картами и печать чека по картам.
    }

    public class PinpadIngenico : IPinpad
    {
        /// <summary>
        /// One exchange timeout shared by all instances and calls; the static constructor sets it
        /// from configuration, but it stays writable afterwards.
        /// </summary>
        public static int Timeout { get; set; }

        public PinpadIngenico()
        {
        }

        static PinpadIngenico()
        {
            // Read once, when the type is first used, so later configuration changes only apply if
            // Timeout is assigned directly.
            Timeout = AppConfigManager.IngenicoTimeout;
        }

        #region IPinpad Members

        /// <summary>
        /// chequeId, amount and pars are all ignored: the terminal is always told to cancel its
        /// last successful operation, whichever cheque that belonged to.
        /// </summary>
        public string Abort(Guid chequeId, uint amount, ACQUIRING_PARAMS pars)
        {
            // создаем объект подключения PCPOSTConnectorObj
            PCPOSTConnectorObj conObj = new PCPOSTConnectorObj();

            // создаем объект параметров запроса SAPacketObj
            SAPacketObj inParam = new SAPacketObj();
            inParam.OperationCode = (int)OperationCodes.CancelLastPurchase;

            SAPacketObj outParam = new SAPacketObj();

            // Exchange writes the terminal's answer into outParam through the ref argument,
            // waiting at most Timeout.
            conObj.Exchange(ref inParam, ref outParam, Timeout);
            // This check must come before outParam is read: it throws on any code other than
            // "000", so the slip returned below always comes from an approved exchange.
            CheckArcusAnswer(outParam.ResponseCodeHost, outParam.TextResponse);

            // для Arcus'a вместо RRN чека используется слип
            return outParam.Slip;
        }

        /// <summary>
        /// chequeId is never sent to the terminal; it is only stored in the returned transaction so
        /// the sale can be tied to its cheque.
        /// </summary>
        public ICardAuthorizeTransaction Charge(decimal amount, Guid chequeId)
        {
            ARMLogger.Trace(string.Format("Оплата процессингом Ingenico. Сумма транзакции: {0}, ID чека: {1}", amount, chequeId));
            // создаем объект подключения PCPOSTConnectorObj
            PCPOSTConnectorObj conObj = new PCPOSTConnectorObj();

            // создаем объект параметров запроса SAPacketObj
            SAPacketObj inParam = new SAPacketObj();
            // The amount is sent as a string in minor units, so 150m becomes "15000".
            inParam.Amount = (amount * 100).ToString();
            // 643 is the ISO 4217 numeric code for the Russian rouble; charges and refunds both
            // use it.
            inParam.CurrencyCode = "643";
            inParam.OperationCode = (int)OperationCodes.Charge;

            SAPacketObj outParam = new SAPacketObj();

            conObj.Exchange(ref inParam, ref outParam, Timeout);
            // Throws before the transaction is built, so a declined or cancelled payment never
            // yields a transaction object.
            CheckArcusAnswer(outParam.ResponseCodeHost, outParam.TextResponse);
            

            // для Arcus'a вместо RRN чека используется слип
            IngenicoCardAuthorizeTransaction authTransaction = new IngenicoCardAuthorizeTransaction(false,
                                                                                                    chequeId,
                                                                                                    outParam.AuthorizationCode,
                                                                                                    outParam.PAN,
                                                                                                    this,
                                                                                                    outParam.TextResponse,
                                                                                                    outParam.Slip);
            // The transaction is created as not cancelled and keeps this pinpad, so its Rollback
            // sends CancelLastPurchase through Abort.
            return authTransaction;
        }

        /// <summary>
        /// Uses the cheque's global ID, so cheque must not be null.
        /// </summary>
        public ICardAuthorizeTransaction Charge(decimal amount, CHEQUE cheque)
        {
            return Charge(amount, cheque.ID_CHEQUE_GLOBAL);
        }

        /// <summary>
        /// Specific codes are checked first: the two cancel keys give PaymentCanceledException,
        /// "076" gives CardLimiteException and "201" gives IncorrectPINException. After that, an
        /// empty code gives IngenicoException, any other code except "000" gives
        /// NotCriticalCardException, and only "000" returns normally.
        /// </summary>
        public static void CheckArcusAnswer(string resultCode, string resultText)
        {
            // A null resultCode matches no case without throwing, so it falls through to the
            // IsNullOrEmpty test below.
            switch (resultCode)
            {
                case "212": //Нажата кнопка Clear (ОТМЕНА)
                    throw new PaymentCanceledException(PinpadSysMessageUtils.GetMessagePaymentCanceled());
                // The Clear and Cancel keys lead to the same exception, so callers cannot tell
                // which key the customer pressed.
                case "992": //Нажата кнопка Cancel (ЗАВЕРШИТЬ)
                    throw new PaymentCanceledException(PinpadSysMessageUtils.GetMessagePaymentCanceled());
                case "076": // Карта не прошла по BIN - см. код в BIN_ACTION.ACTION_CODE                    
                    throw new CardLimiteException(PinpadSysMessageUtils.GetMessageCardLimited());
                case "201": // если неверный код авторизации при возврате
                    throw new IncorrectPINException(PinpadSysMessageUtils.GetMessageIncorrectPin());
            }
            if (string.IsNullOrEmpty(resultCode))
            {
                ARMLogger.Trace("Получен пустой код ответа от процессинга");
                throw new IngenicoException(PinpadSysMessageUtils.GetMessageFailedGetResponseCodeFromProcessing());
            }
            // Any remaining code, for example "005", ends here, and the host's text becomes the
            // exception message shown to the cashier.
            if (resultCode != "000")
            {
                ARMLogger.Trace(string.Format("Ошибка процессинга Ingenico. Код ошибки: {0}, Описание: {1}", resultCode, resultText));
                throw new NotCriticalCardException(resultText);
            }
        }

        /// <summary>
        /// Closes the card day on the terminal and returns the closing slip.
        /// </summary>
        public string CloseDay()
        {
            ARMLogger.Trace("Вызван метод закрытия дня по картам (Ingenico)");
            // создаем объект подключения PCPOSTConnectorObj
            PCPOSTConnectorObj conObj = new PCPOSTConnectorObj();

            SAPacketObj inParam = new SAPacketObj();
            inParam.OperationCode = (int)OperationCodes.CloseDay;

            SAPacketObj outParam = new SAPacketObj();

            conObj.Exchange(ref inParam, ref outParam, Timeout);
            CheckArcusAnswer(outParam.ResponseCodeHost, outParam.TextResponse);

            return outParam.Slip;
        }

        /// <summary>
        /// Sends the print-journal operation code (7) and returns the resulting slip.
        /// </summary>
        public string FullReport()
        {
            PCPOSTConnectorObj conObj = new PCPOSTConnectorObj();
       
            SAPacketObj inParam = new SAPacketObj();
            inParam.OperationCode = (int)OperationCodes.PrintOperationsJournal;

            SAPacketObj outParam = new SAPacketObj();

            conObj.Exchange(ref inParam, ref outParam, Timeout);
            CheckArcusAnswer(outParam.ResponseCodeHost, outParam.TextResponse);

            return outParam.Slip;
        }

        /// <summary>
        /// Explicit interface implementation, so it can only be called through IPinpad.
        /// refundCheque is unused, and the returned transaction carries the base cheque's ID.
        /// </summary>
        ICardAuthorizeTransaction IPinpad.Refund(decimal amount,CHEQUE refundCheque, CHEQUE baseCheque,ACQUIRING_PARAMS pars)
        {
            ARMLogger.Trace(string.Format("Возврат товара (Ingenico). Сумма транзакции: {0}, ID чека: {1}", amount, baseCheque.ID_CHEQUE_GLOBAL));
            // проверяем, что переданы ACQUIRING_PARAMS
            if( pars == null)
            {
                ARMLogger.Trace("Не удалось получить информацию о продаже из ACQUIRING_PARAMS, возврат невозможен");
                throw new ArgumentNullException("ACQUIRING_PARAMS");
            }

            PCPOSTConnectorObj conObj = new PCPOSTConnectorObj();
            SAPacketObj inParam = new SAPacketObj();
            inParam.Amount = (amount * 100).ToString();
            inParam.CurrencyCode = "643";
            // процедура "Возврат"
            inParam.OperationCode = (int)OperationCodes.Refund;
            // здесь заносится номер авторизации операции, по которой нужно произвести возврат
            // т.е. нужно считать его из ACQUIRING_PARAMS
            inParam.AuthorizationCode = pars.AUTHCODE;

            SAPacketObj outParam = new SAPacketObj();

            conObj.Exchange(ref inParam, ref outParam, Timeout);

            CheckArcusAnswer(outParam.ResponseCodeHost, outParam.TextResponse);


            // для Arcus'a вместо RRN чека используется слип
            IngenicoCardAuthorizeTransaction authTransaction = new IngenicoCardAuthorizeTransaction(false,
                                                                                                    baseCheque.ID_CHEQUE_GLOBAL,
                                                                                                    outParam.AuthorizationCode,
                                                                                                    outParam.PAN,
                                                                                                    this,
                                                                                                    outParam.TextResponse,
                                                                                                    outParam.Slip);
            // Rolling this transaction back calls Abort, which cancels the terminal's last
            // operation rather than this refund specifically.
            return authTransaction;
        }

        /// <summary>
        /// Opens the cashier menu on the terminal and returns either a one-element list holding the
        /// slip or an empty list when no slip came back.
        /// </summary>
        public IList<string> Service()
        {
            PCPOSTConnectorObj conObj = new PCPOSTConnectorObj();

            SAPacketObj inParam = new SAPacketObj();
            inParam.OperationCode = (int)OperationCodes.CashierMenu;

            SAPacketObj outParam = new SAPacketObj();

            conObj.Exchange(ref inParam, ref outParam, Timeout);

            CheckArcusAnswer(outParam.ResponseCodeHost, outParam.TextResponse);

            if (!String.IsNullOrEmpty(outParam.Slip))
            {
                List<string> slip = new List<string>();
                slip.Add(outParam.Slip);
                return slip;
            }

            return new List<string>();
        }

        /// <summary>
        /// Unlike the other operations, this one wraps connector creation so a missing connector
        /// library is reported with a localized message.
        /// </summary>
        public string ShortReport()
        {
            PCPOSTConnectorObj conObj;

            try
            {
                conObj = new PCPOSTConnectorObj();               
            }
            catch (System.IO.FileNotFoundException ex)
            {
              // The original exception is kept as the inner exception.
              throw new System.IO.FileNotFoundException(SysMessageForARM.GetMessage("ARM_PINPAD_FAILED_FIND_INGENICO_LIBRARY"),ex);
            }

            SAPacketObj inParam = new SAPacketObj();
            inParam.OperationCode = (int)OperationCodes.ShortReport;

            SAPacketObj outParam = new SAPacketObj();

            conObj.Exchange(ref inParam, ref outParam, Timeout);

            CheckArcusAnswer(outParam.ResponseCodeHost, outParam.TextResponse);

            return outParam.Slip;
        }
        #endregion


        public string CloseDay(Guid idCashSessionGlobal)
        {
            throw new NotImplementedException();
        }
    }
}

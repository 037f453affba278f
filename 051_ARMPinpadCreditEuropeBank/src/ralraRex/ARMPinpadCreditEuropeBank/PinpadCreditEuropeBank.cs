/*
 * Charges and refunds cards through an interop payment plugin. Each operation opens the plugin,
 * makes one call and closes it in a finally block. ValidateResult logs every result and turns any
 * nonzero code into a NotCriticalCardException. A successful operation returns a transaction that
 * holds this pinpad, so its Rollback calls Abort here. Service reconfigures the port and reports
 * the open and close codes without throwing.
 */
using System;
using System.Text;
using System.Collections.Generic;
using ralraRex.ARMPinpad;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMUtils;
using ralraRex.ARMCommon;
using ralraRex.ARMCommon.Log;
using Interop.CEBPayment;

namespace ralraRex.ARMPinpadCreditEuropeBank
{
    /// <summary>
    /// Пинпад Кредит Европа Банк.
    /// </summary>
    public class PinpadCreditEuropeBank : IPinpad
    {

        #region Nested Types

        /// <summary>
        /// These values only label log and exception text. They are never passed to the plugin.
        /// </summary>
        private enum OperationType
        {
            Open = 1,
            Close = 2,
            Payment = 3,
            Cancel = 4,
            Refund = 5
        }
        #endregion

        /// <summary>
        /// One plugin instance serves every operation on this pinpad, and each operation opens and
        /// closes it.
        /// </summary>
        private Interop.CEBPayment.CEBPaymentPluginClass plugin = new CEBPaymentPluginClass();

        #region Private Methods

        /// <summary>
        /// Проверяет результат выполнения операции.
        /// </summary>
        private void ValidateResult(OperationType operationType, int result)
        {
            // The placeholder {2} holds the error word, which is empty when the result is 0, and
            // {1} holds the plugin's text for the code.
            string outString = string.Format("КредитЕвропаБанк [{0}] {2}: {1}", operationType, ((ICEBPaymentPlugin)plugin).geterrstr(result), result == 0 ? string.Empty : "Ошибка");
            ARMLogger.Trace(outString);
            if (result != 0) throw new NotCriticalCardException(outString);
        }

        #endregion

        #region IPinpad Members

        public ICardAuthorizeTransaction Charge(decimal amount, System.Guid chequeId)
        {
            // Open is outside the try block, so if it fails the exception leaves the method before
            // close is ever called.
            ValidateResult(OperationType.Open, ((ICEBPaymentPlugin)plugin).open());
            // The amount is converted to minor units and truncated, so 12.345 becomes 1234.5 and
            // then 1234. An amount of -1.00 gives -100, and the cast to uint throws
            // OverflowException.
            uint sum = (uint)(amount * 100);
            string rrn = string.Empty;
            string authcode = string.Empty;
            try
            {
                // The plugin fills in rrn and authcode through the ref parameters. Both start
                // empty.
                ValidateResult(OperationType.Payment, ((ICEBPaymentPlugin)plugin).payment((int)sum, 0, ref rrn, ref authcode));
            }
            finally
            {
                // Close runs even when the payment fails. A close failure is only logged, so it
                // does not hide the payment outcome.
                int closeResult = ((ICEBPaymentPlugin)plugin).close();
                if (closeResult != 0) ARMLogger.Trace(string.Format("КредитЕвропаБанк [{0}] Ошибка: {1}", OperationType.Close, ((ICEBPaymentPlugin)plugin).geterrstr(closeResult)));
            }
            // Reached only when open and payment return 0. The rrn and authcode are the
            // values the plugin filled in.
            return new CreditEuropeBankCardAuthorizeTransaction(chequeId, sum, authcode, rrn, this);
        }

        ICardAuthorizeTransaction IPinpad.Charge(decimal amount, CHEQUE cheque)
        {
            // Only the cheque's global id is used.
            return ((IPinpad)this).Charge(amount, cheque.ID_CHEQUE_GLOBAL);
        }

        ICardAuthorizeTransaction IPinpad.Refund(decimal amount, CHEQUE refundCheque, CHEQUE baseCheque, ACQUIRING_PARAMS pars)
        {
            ValidateResult(OperationType.Open, ((ICEBPaymentPlugin)plugin).open());
            uint sum = (uint)(amount * 100);
            // The refund starts from the original RRN and authorization code. The plugin can
            // overwrite them through ref before they go into the result.
            string rrn = pars.RRN;
            string authcode = pars.AUTHCODE;
            try
            {
                ValidateResult(OperationType.Refund, ((ICEBPaymentPlugin)plugin).refund((int)sum, 0, ref rrn, ref authcode));
            }
            finally
            {
                int closeResult = ((ICEBPaymentPlugin)plugin).close();
                if (closeResult != 0) ARMLogger.Trace(string.Format("КредитЕвропаБанк [{0}] Ошибка: {1}", OperationType.Close, ((ICEBPaymentPlugin)plugin).geterrstr(closeResult)));
            }
            // The result carries the base cheque's id, not the refund cheque's id.
            return new CreditEuropeBankCardAuthorizeTransaction(baseCheque.ID_CHEQUE_GLOBAL, sum, authcode, rrn, this);
        }

        /// <summary>
        /// Day closing, the reports and Abort all throw NotSupportedException.
        /// </summary>
        public string CloseDay()
        {
            throw new System.NotSupportedException();
        }

        public string FullReport()
        {
            throw new System.NotSupportedException();
        }

        public string ShortReport()
        {
            throw new System.NotSupportedException();
        }

        public string Abort(Guid chequeId, uint amount = 0, ACQUIRING_PARAMS pars = null)
        {
            throw new System.NotSupportedException();
        }

        public IList<string> Service()
        {
            List<string> result = new List<string>();
            System.Text.StringBuilder sb = new StringBuilder();
            
            //Метод для назначения порта
            ((ICEBPaymentPlugin)plugin).config();

            // Close runs whatever open returns. Neither code throws; both are only written into
            // the text.
            int res = ((ICEBPaymentPlugin)plugin).open();
            string s = ((ICEBPaymentPlugin)plugin).geterrstr(res);            
            sb.AppendFormat("Открыть порт {2}: {0} - {1}{3}", res, s, ((ICEBPaymentPlugin)plugin).portname, Environment.NewLine);
            
            res = ((ICEBPaymentPlugin)plugin).close();
            s = ((ICEBPaymentPlugin)plugin).geterrstr(res);            
            sb.AppendFormat("Закрыть порт {2}: {0} - {1}", res, s, ((ICEBPaymentPlugin)plugin).portname);
            // Both lines go into one string, so the list always has exactly one element.
            result.Add(sb.ToString());

            return result;
        }

        public string CloseDay(System.Guid idCashSessionGlobal)
        {
            throw new System.NotSupportedException();
        }
        #endregion

    }
}

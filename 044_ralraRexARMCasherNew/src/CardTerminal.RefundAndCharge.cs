using System;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCommon.Log;
using ralraRex.ARMPinpad;

namespace ralraRex.ARMCasherNew
{
    // The refund-and-charge-again piece of CardTerminal: its signature names the sale and return
    // forms (FrmSaleCheque, FrmReturnCheque).
    internal partial class CardTerminal
    {
        /// <summary>
        /// Refunds the sale first, then charges the sale cheque again through Print; a failure in
        /// either step aborts the terminal operation for that cheque and rethrows, and the charge
        /// is not attempted if the refund fails.
        /// </summary>
        internal static void Print(CHEQUE returnCheque, CHEQUE saleCheque, FrmSaleCheque frmSaleCheque, FrmReturnCheque frmReturnCheque, PinpadType pinpadType)
        {
            // This instance is used only to abort; PrintReturn and Print create their own.
            var pinpad = GetPinpadInstance(pinpadType);

            try
            {
                PrintReturn(saleCheque, returnCheque, pinpadType);
            }
            catch (Exception e)
            {
                ARMLogger.Error(e.Message);
                ARMLogger.Error(e.ToString());
                string result = pinpad.Abort(returnCheque.ID_CHEQUE_GLOBAL, 0);
                if (!String.IsNullOrEmpty(result))
                {
                    ChequeManager.PrintNonFiscalDoc(result);
                    ARMLogger.Trace(result);
                }
                throw;
            }

            try
            {
                Print(saleCheque, pinpadType);
            }
            catch (Exception e)
            {
                ARMLogger.Error(e.Message);
                ARMLogger.Error(e.ToString());
                string result = pinpad.Abort(saleCheque.ID_CHEQUE_GLOBAL, 0);
                if (!String.IsNullOrEmpty(result))
                {
                    ChequeManager.PrintNonFiscalDoc(result);
                    ARMLogger.Trace(result);
                }
                throw;
            }
        }
    }
}

using System;

namespace ralraRex.KKMWrapper
{
    /// <summary>
    /// Напечатан чек ККМ: документ ККМ (Cheque.DbCheque — чек рабочего места, по которому он собран).
    /// </summary>
    public class KKMChequePrintEvent : EventArgs
    {
        public KKMChequePrintEvent(KKM_CHEQUE cheque)
        {
            Cheque = cheque;
        }

        public KKM_CHEQUE Cheque { get; private set; }
    }
}

using System;

namespace ralraRex.KKMWrapper
{
    /// <summary>
    /// Напечатана копия чека ККМ: документ ККМ (Cheque.DbCheque — чек рабочего места, по которому он собран).
    /// </summary>
    public class KKMChequeCopyPrintEvent : EventArgs
    {
        public KKMChequeCopyPrintEvent(KKM_CHEQUE cheque)
        {
            Cheque = cheque;
        }

        public KKM_CHEQUE Cheque { get; private set; }
    }
}

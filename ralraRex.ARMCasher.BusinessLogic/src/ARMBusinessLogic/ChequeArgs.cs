using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Событие окна со списком чеков о выбранном чеке.
    /// </summary>
    public class ChequeArgs : EventArgs
    {

        public ChequeArgs(CHEQUE cheque)
        {
            Cheque = cheque;
        }

        public CHEQUE Cheque { get; private set; }
    }
}

using System;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Робот-склад выдал товар по заказу (чеку) IdChequeGlobal.
    /// </summary>
    public class RobotPickCompleteEventArgs : EventArgs
    {
        public RobotPickCompleteEventArgs(Guid idChequeGlobal)
        {
            IdChequeGlobal = idChequeGlobal;
        }

        public Guid IdChequeGlobal { get; private set; }
    }
}

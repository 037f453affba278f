using System;

namespace ralraRex.ARMCasherNew.View
{
    /// <summary>
    /// Удаление строки чека по её идентификатору (когда со строки снят последний КИЗ).
    /// </summary>
    public class DeleteChequeItemEventArgs : EventArgs
    {
        public Guid IdChequeItemGlobal { get; private set; }

        public DeleteChequeItemEventArgs(Guid idChequeItemGlobal)
        {
            IdChequeItemGlobal = idChequeItemGlobal;
        }
    }
}

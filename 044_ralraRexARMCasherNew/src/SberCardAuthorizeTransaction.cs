/*
 * Represents a Sber terminal transaction that records its acquiring transaction type and hands
 * commit and rollback to CardTerminalSber, allowing both only for AUTH transactions. Every
 * constructor fixes the pinpad type to Sber. They differ in whether the cheque id, amount, codes
 * and slips are supplied.
 */
using ralraRex.ARMPinpad;
using ralraRex.ARMPinpadWrapper;
using System;
using System.Collections.Generic;

namespace ralraRex.ARMCasherNew
{
    public class SberCardAuthorizeTransaction : CardAuthorizeTransaction
    {
        /// <summary>
        /// Тип транзакции
        /// </summary>
        public AcquiringTransaction TransactionType { get; private set; }

        /// <summary>
        /// Any type other than AUTH raises NotImplementedException, with the type named in the
        /// message.
        /// </summary>
        public override void Commit()
        {
            if (TransactionType != AcquiringTransaction.AUTH) throw new NotImplementedException(string.Format("Операция не поддерживается для данного типа транзакции: {0}", TransactionType));
            CardTerminalSber.CommitTrx(this);
        }

        /// <summary>
        /// Returns an empty string after CardTerminalSber.RollbackTrx completes; for a non-AUTH
        /// type it throws before contacting the terminal.
        /// </summary>
        public override string Rollback()
        {
            if (TransactionType != AcquiringTransaction.AUTH) throw new NotImplementedException(string.Format("Операция не поддерживается для данного типа транзакции: {0}", TransactionType));
            CardTerminalSber.RollbackTrx(this);
            return string.Empty;
        }

        /// <summary>
        /// Passes the unsigned sum to the base as the amount, with no slips.
        /// </summary>
        public SberCardAuthorizeTransaction(Guid chequeId, uint sum, AcquiringTransaction transactionType, string authCode, string rrn)
            : base(PinpadType.Sber, chequeId, sum, authCode, null, rrn, null, null, false, null, false)
        {
            this.TransactionType = transactionType;
        }

        public SberCardAuthorizeTransaction(Guid chequeId, uint sum, AcquiringTransaction transactionType, string authCode, string rrn, List<string> slips)
            : base(PinpadType.Sber, chequeId, sum, authCode, null, rrn, null, null, false, slips, false)
        {
            this.TransactionType = transactionType;
        }

        /// <summary>
        /// TransactionType stays at its default value, so Commit and Rollback throw unless that
        /// default is AUTH.
        /// </summary>
        public SberCardAuthorizeTransaction(List<string> slips) : base(PinpadType.Sber, Guid.Empty, 0, null, null, null, null, null, false, slips, false) { }
    }
}

/*
 * Reports a completed cheque operation by the cheque's global id rather than by the CHEQUE object,
 * together with the source and operation type exactly as given.
 */
using System;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Операция с чеком выполнена: чек, источник (класс, выполняющий операцию) и вид операции (ChequeTransactionBl.OperType...).
    /// </summary>
    public class ChequeTransactionEvent : ArmBusinessEventArgs
    {
        public ChequeTransactionEvent(Guid idChequeGlobal, string source, string operType)
        {
            IdChequeGlobal = idChequeGlobal;
            Source = source;
            OperType = operType;
        }

        public Guid IdChequeGlobal { get; private set; }

        public string Source { get; private set; }

        public string OperType { get; private set; }

        public override string Description
        {
            // Puts OperType first and Source in brackets, and a null value is formatted as empty
            // text. For example, OperType "A" and Source "B" end the text with "A (B)".
            get { return string.Format("Операция с чеком выполнена {0} ({1})", OperType, Source); }
        }
    }
}

using System;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Начало операции с чеком: чек, источник (класс, выполняющий операцию) и вид операции (ChequeTransactionBl.OperType...).
    /// </summary>
    public class BeginChequeTransactionEvent : ArmBusinessEventArgs
    {
        public BeginChequeTransactionEvent(Guid idChequeGlobal, string source, string operType)
        {
            IdChequeGlobal = idChequeGlobal;
            Source = source;
            OperType = operType;
        }

        public Guid IdChequeGlobal { get; private set; }

        public string Source { get; private set; }

        public string OperType { get; private set; }

        /// <summary>Операция над чеком уже выполнена (выставляет журнал операций при событии).</summary>
        public bool IsOperationExists { get; set; }

        public override string Description
        {
            get { return string.Format("Начало операции с чеком {0} ({1})", OperType, Source); }
        }
    }
}

using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Processes.EfApiProcess;
using ralraRex.Kiz.Processes.InvoiceProcess;

namespace ralraRex.Kiz.Processes.InvoiceOutProcess
{
    /// <summary>
    /// Фабрика для загрузки результата проверки с обратной записью
    /// </summary>
    public class GTINReverseInvoiceOutNotificationFactory : GTINDirectInvoiceNotificationFactory
    {
        /// <summary>
        /// Конструктор фабрики
        /// </summary>
        /// <param name="info">Информациыя запроса на создание задачи</param>
        public GTINReverseInvoiceOutNotificationFactory(GTINEfApiInfo info) : base(info.Document, (EKizOperation)info.Operation, (EKizStateOuter)info.StateFrom, (EKizStateOuter)info.StateTo)
        {
            // Operation and both states come from the stored request as ints and are cast back to
            // their enums. They must match what CreateEfRequest writes.
            Document = info.Document;
        }
        
        /// <summary>
        /// Конструктор фабрики
        /// </summary>
        /// <param name="kizDocument">Данные документа</param>
        /// <param name="operationType">Тип операции</param>
        /// <param name="currentState">Текущий статус документа</param>
        /// <param name="targetState">Целевой статус</param>
        public GTINReverseInvoiceOutNotificationFactory(KizDocument kizDocument, EKizOperation operationType, EKizStateOuter currentState, EKizStateOuter targetState) : base(kizDocument, operationType, currentState, targetState)
        {
            Document = kizDocument; 
        }

        /// <inheritdoc />
        public override GTINEfApiInfo CreateEfRequest(KizDocument kizDocument)
        {
            // Saves operation and states, so that a factory rebuilt from the request resumes the
            // same check.
            var result = base.CreateEfRequest(kizDocument);
            result.StateFrom = (int) CurrentState;
            result.StateTo = (int) TargetState;
            result.Operation = (int) OperationType;
            return result;
        }

        /// <inheritdoc />
        public override IDocExFilter CreateFilter(KizDocument doc)
        {
            // The filter selects documents by the operation type code, not by anything in the
            // document passed in.
            return new InvoiceOutDocExFilter(OperationTypeCode);
        }
    }
}

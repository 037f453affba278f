using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Processes.EfApiProcess;
using ralraRex.Kiz.Processes.InvoiceProcess;

namespace ralraRex.Kiz.Processes.InvoiceOutProcess
{
    /// <summary>
    /// Фабрика для загрузки этикетки с обратной записью
    /// </summary>
    public class GTINReverseInvoiceOutFactory : GTINDirectInvoiceFactory
    {
        /// <summary>
        /// Конструктор фабрики
        /// </summary>
        /// <param name="info">Информациыя запроса на создание задачи</param>
        public GTINReverseInvoiceOutFactory(GTINEfApiInfo info) : base(info.Document, (EKizStateOuter)info.StateFrom, (EKizStateOuter)info.StateTo)
        {
            // The base constructor receives the document too; it is assigned here as well so that
            // this factory always holds it.
            Document = info.Document;
        }

        /// <summary>
        /// Конструктор фабрики
        /// </summary>
        /// <param name="kizDocument">Данные документа</param>
        /// <param name="currentState">Текущий статус задачи</param>
        /// <param name="targetState">Целевой статус задачи</param>
        public GTINReverseInvoiceOutFactory(KizDocument kizDocument, EKizStateOuter currentState, EKizStateOuter targetState) : base(kizDocument, currentState, targetState)
        {
            Document = kizDocument;
        }
        /// <inheritdoc />
        public override GTINEfApiInfo CreateEfRequest(KizDocument kizDocument)
        {
            // Writes the states back as ints, so that the info constructor can rebuild this
            // factory with the same transition when it casts them back.
            var result = base.CreateEfRequest(kizDocument);
            result.StateFrom = (int) CurrentState;
            result.StateTo = (int) TargetState;
            return result;
        }
    }
}

using System.ComponentModel;

namespace ralraRex.Export.PharmReferenceExport.Client
{
    /// <summary>
    /// Базовый класс для работы с внешими объектами
    /// </summary>
    public abstract class ExternalDataWorkerBase
    {
        /// <summary>
        /// Null when built with the parameterless constructor, so every progress report and
        /// cancellation check must test it first.
        /// </summary>
        protected BackgroundWorker _worker;
        public ExternalDataWorkerBase(BackgroundWorker worker)
        {
            _worker = worker;
        }
        public ExternalDataWorkerBase()
        {
        }
    }
}

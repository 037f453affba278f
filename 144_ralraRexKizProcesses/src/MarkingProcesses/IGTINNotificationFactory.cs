/*
 * Extends IGTINFactory with flags read after each accept run, plus a loaded-document count setter
 * and filter creation.
 */
namespace ralraRex.Kiz.Processes.MarkingProcesses
{
    using ralraRex.Kiz.Extensions.Markings;

    public interface IGTINNotificationFactory : IGTINFactory
    {
        #region Public Properties

        /// <summary>
        /// When true, GTINAcceptLifeTimeManager switches to its long period and counts the run
        /// toward termination.
        /// </summary>
        bool IsLoaded { get; }

        bool IsCompleted { get; }

        int OperationTypeCode { get; }
        #endregion

        #region Public Methods and Operators

        void SetTotalLoadedDocuments(int totalLoadedDocuments);
        
        IDocExFilter CreateFilter(KizDocument doc);

        #endregion
    }
}

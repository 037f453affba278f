using System;

namespace ralraRex.KKMWrapper
{
    /// <summary>
    /// Состояние обмена с ОФД: число неотправленных документов и дата первого из них.
    /// </summary>
    public class KKMOFDStatus
    {
        public KKMOFDStatus(int numberOfPendingDocuments, DateTime? dateOfFirstDocument)
        {
            NumberOfPendingDocuments = numberOfPendingDocuments;
            DateOfFirstDocument = dateOfFirstDocument;
        }

        public int NumberOfPendingDocuments { get; private set; }

        public DateTime? DateOfFirstDocument { get; private set; }
    }
}

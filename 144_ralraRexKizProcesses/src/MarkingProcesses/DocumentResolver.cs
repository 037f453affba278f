/*
 * Picks a per-document strategy for checking a sent document's ticket and result, based on a
 * numeric doc_type. The base ResolveTicket reports success and ResolveResult does nothing, so
 * subclasses override only what they need. The KizDocument overload builds a document descriptor
 * from the document's out id and type, then hands it to the doc_type switch.
 */
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Structures;

namespace ralraRex.Kiz.Processes.MarkingProcesses
{
    public abstract class DocumentResolver
    {
        protected readonly GTINSendService SendService;
        protected readonly document DocumentInfo;

        protected DocumentResolver(GTINSendService sendService, document documentInfo)
        {
            SendService = sendService;
            DocumentInfo = documentInfo;
        }

        public virtual bool ResolveTicket(KizDocument doc, IGTINFactory factory)
        {
            return true;
        }

        public virtual void ResolveResult(KizDocument doc, IGTINFactory factory)
        {
        }

        /// <summary>
        /// Codes not listed here yield null, so callers must handle a missing resolver.
        /// </summary>
        public static DocumentResolver Create(GTINSendService sendService, document documentInfo)
        {
            switch (documentInfo.doc_type)
            {
                case 210:
                case 211:
                case 2103:
                    return new KizInfoResolver(sendService, documentInfo);
                case 200:
                    return new DocInfoResolver(sendService, documentInfo);
                default:
                    return null;
            }
        }

        public static DocumentResolver Create(GTINSendService sendService, KizDocument doc)
        {
            // Every document type except Reamark becomes code 200 and gets a DocInfoResolver.
            // Reamark becomes 211 and gets a KizInfoResolver.
            int doc_type = 200;

            if (doc.DocumentType == EKizDocument.Reamark)
            {
                doc_type = 211;
            }

            document document = new document()
            {
                document_id = doc.DocumentOutId,
                doc_type = doc_type
            };

            DocumentResolver resolver = DocumentResolver.Create(sendService, document);
            return resolver;
        }
    }
}

/*
 * Bundles four exchange caches in one object: code states, processed-code marks, incoming
 * documents and halted codes. Only the document cache can be supplied; the other three are always
 * created new.
 */
namespace ralraRex.Kiz.Extensions.Caches
{
    /// <summary>
    /// Кеши обмена (служба Kz.Cache): состояния КИЗ, учтенные коды, входящие документы, приостановленные коды.
    /// </summary>
    public class GTINCaches
    {
        public GTINCaches() : this(new GTINDocumentCache())
        {
        }

        /// <summary>
        /// The documents argument is stored as given, with no null check.
        /// </summary>
        public GTINCaches(IDocumentCache documents)
        {
            State = new GTINStateCache();
            Sgtin = new GTINSgtinCache();
            Document = documents;
            Halt = new GTINHaltCache();
        }

        public GTINStateCache State { get; private set; }

        public GTINSgtinCache Sgtin { get; private set; }

        public IDocumentCache Document { get; private set; }

        public GTINHaltCache Halt { get; private set; }
    }
}

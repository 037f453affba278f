/*
 * TrySkip returns true for documents to skip: null ones and those whose ActionId differs from the
 * number given to the constructor.
 */
namespace ralraRex.Kiz.Extensions.Markings
{
    /// <summary>
    /// Отбор входящих документов по номеру схемы.
    /// </summary>
    public class CommonDocExFilter : IDocExFilter
    {
        protected readonly int DocumentType;

        public CommonDocExFilter(int documentType)
        {
            DocumentType = documentType;
        }

        public virtual bool TrySkip(KizDocEx docEx)
        {
            return docEx == null || docEx.ActionId != DocumentType;
        }
    }
}

/*
 * Picks how a document line whose goods are checked against the request is reported. Movement and
 * InvoiceOut documents get an error, while Invoice documents get only a warning.
 */
namespace ralraRex.Request.Client
{
    class InvalidRequestDocItemGoods
    {
        public static CommonEx.Base.Validation.IValidationError GetError(IRequestDoc doc, IRequestDocItem item, BusinessObjects.REQUEST request)
        {
            if (doc.RequestDocumentType == RequestDocumentType.Movement || doc.RequestDocumentType == RequestDocumentType.InvoiceOut)
                return new Validation.InvalidDocItemGoodsValidationError(item, request);
            else if (doc.RequestDocumentType == RequestDocumentType.Invoice)
                return new Validation.InvalidDocItemGoodsValidationWarning(item, request);

            // Any other document type returns null, so no goods check is made for it.
            return null;
        }
    }
}

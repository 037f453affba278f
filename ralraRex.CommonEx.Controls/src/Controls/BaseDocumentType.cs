/*
 * Declares the base-document kind codes, including aliases for names that different forms use for
 * the same kind.
 */
namespace ralraRex.CommonEx.Controls
{
    /// <summary>
    /// Вид документа-основания (BaseDocumentSelect). Число вида хранится в документах
    /// (BASE_DOC_TYPE), поэтому у каждого вида своё постоянное число; синонимы равны своему виду.
    /// </summary>
    public enum BaseDocumentType
    {
        /// <summary>
        /// None is 0, which is also the default of an uninitialized field of this type, so an unset
        /// kind reads as no base document.
        /// </summary>
        None = 0,
        Invoice = 1,
        /// <summary>
        /// Aliases share a value, so ToString on 1 may give either name; compare kinds by value,
        /// not by name.
        /// </summary>
        IncomingInvoice = Invoice,
        ProviderProtocol = 2,
        InvoiceFact = 3,
        UPD = 4,
        SalesInvoice = 5,
        SALES_INVOICE = SalesInvoice,
        SALES_INVOICE_KIZ = 6,
        InvoiceOut = 7,
        INVOICE_OUT = InvoiceOut,
        Movement = 8,
        MovementIn = 9,
        Bill = 10,
        ActReturnToBuyer = 11,
        CashSession = 12,
        Production = 13,
        ProductionOut = 14,
        AcceptanceProduction = 15,
        REQUEST = 16,
        RequestOperational = 17,
        REQUEST_OPERATIONAL_DOCUMENT = RequestOperational,
        ORDER = 18,
        ORDER_BUYER_OUT = 19,
        ORDER_OUT_PROVISORY = 20,
        ORDER_BUYER_OUT_PROVISORY = 21,
        TorgProposal = 22,
        SupplyContract = 23,
        Eshop = 24,
        RevaluationRequest = 25,
        RevaluationSale = 26,
        /// <summary>
        /// Codes run from 1 to 27 with no gaps; reusing a number would make stored documents read
        /// as a different kind.
        /// </summary>
        CreationDocumentAsignment = 27
    }
}

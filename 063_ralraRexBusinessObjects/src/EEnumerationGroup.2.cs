/*
 * Named groups passed to IEnumerationValue_BL.List; every member has an explicit value, and
 * numbering skips from CompareType 7 to InvoiceDocumentType 11.
 */
using ralraRex.MetaData.Core;

namespace ralraRex.BusinessObjects
{
    //Перечисляемые группы
    public enum EEnumerationGroup
    {
        Empty = 0,
        PrescriptionTimeout = 1,
        ImportStatus = 2,
        DocumentState = 3,
        DrugListNumber = 4,
        RoundMethod = 5,
        RoundPrecision = 6,
        CompareType = 7,
        InvoiceDocumentType = 11,
        IssueType = 12,
        PrescriptionPrintType = 13,
        ExpenceTypePayment = 14,
        InventoryDocumentType = 15
    }


}

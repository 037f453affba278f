/*
 * Maps each document type to the code of its batch-printing plugin and throws for any type that
 * has no code.
 */
using System;
using ralraRex.EDM.Common.Models;

namespace ralraRex.EDM.Data.Models.Converters
{
    /// <summary>
    ///     Тип документа ЭДО -> код плагина документа (PLUGIN_CODE пакета печати)
    /// </summary>
    public class DocumentTypeConverter
    {
        public string ConvertToBatchPrintingCode(DocumentType documentType)
        {
            switch (documentType)
            {
                case DocumentType.IncomingInvoice:
                    return "INVOICE";
                case DocumentType.SalesInvoice:
                    return "INVOICE_OUT";
                case DocumentType.Moving:
                    return "Movement";
                // Both moving-between-units types share one printing code, so a code cannot be
                // mapped back to a single document type.
                case DocumentType.MovingBetweenUnits:
                case DocumentType.MovingBetweenUnitsAcceptanceCertificate:
                    return "INTERFIRM_MOVING";
                case DocumentType.ReturnToSupplier:
                    return "ActReturnToContractor";
                case DocumentType.ReturnFromBuyer:
                    return "ActReturnBuyer";
                // Any type not listed above fails with ArgumentOutOfRangeException instead of
                // falling back to a default code.
                default:
                    throw new ArgumentOutOfRangeException("documentType");
            }
        }
    }
}

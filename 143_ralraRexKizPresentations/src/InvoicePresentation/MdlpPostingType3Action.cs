/*
 * Grid action that, after a yes/no warning, sends a type-3 receipt posting for the document behind
 * the selected row. The row's GUID goes through DBO.FN_KIZ_SUB_DOCUMENT. The result is passed to
 * USP_KIZ_DOCUMENT_INVOICE_POSTING_RECEIVE_TYPE together with a freshly generated posting
 * identifier, 'InPosting' and type 3. Failures are reported through ValidationUtils.ShowError.
 */
using System;
using System.Data;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.MetaData.Core;

namespace ralraRex.Kiz.Presentations.InvoicePresentation
{
    public class MdlpPostingType3Action : IPluginGridAction
    {
        /// <summary>
        /// Also used by MdlpPostingType3InventoryAction. The text advises asking the supplier to
        /// restore the supply chain and sending the ordinary scheme first, then asks for
        /// confirmation.
        /// </summary>
        public const string MESSAGE_702_TYPE_3 = "Прежде, чем отправлять 702 схему с типом (3) пересорт,\r\n" +
                                                 "следует связаться с поставщиком и\r\n" +
                                                 "попросить его восстановить товаропроводящую цепочку,\r\n" +
                                                 "затем отправить обычную 702 схему.\r\n" +
                                                 "702 с типом 3 следует отправлять только\r\n" +
                                                 "если поставщику не удалось восстановить товаропроводящую цепочку.\r\n" +
                                                 "Отправить?";

        public bool IsEnabled(IGridController grid, DataRow row)
        {
            // Needs a non-empty row GUID and a true IS_KIZ flag; the null checks let it be queried
            // with no selection.
            return grid != null && row != null &&
                   grid.RowGuid(row) != Guid.Empty &&
                   Utils.GetBool(row, "IS_KIZ");
        }

        public void Execute(IGridController grid, DataRow row)
        {
            var org = grid.RowGuid(row);
            if (org == Guid.Empty)
            {
                ValidationUtils.ShowError("GUID документа не определен");
                return;
            }
            // Declining returns before anything is sent to the database.
            if (!ValidationUtils.ShowWarnYesNo(MESSAGE_702_TYPE_3, false)) return;
            try
            {
                // A new identifier is generated on every call, so each execution passes a
                // different posting id.
                Guid InPostigId = Guid.NewGuid();
                Kz.DB.Query($@"DECLARE @ID_DOCUMENT UNIQUEIDENTIFIER 
                              SET @ID_DOCUMENT = DBO.FN_KIZ_SUB_DOCUMENT('{org}') 
                              EXEC USP_KIZ_DOCUMENT_INVOICE_POSTING_RECEIVE_TYPE '{InPostigId}', @ID_DOCUMENT, 'InPosting', 3"
                            )
                        .ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                var exGTIN = ex as GTINException;
                var exMessage = exGTIN != null ? exGTIN.Exception.Message : ex.Message;
                ValidationUtils.ShowError(exMessage);
            }
        }
    }
}

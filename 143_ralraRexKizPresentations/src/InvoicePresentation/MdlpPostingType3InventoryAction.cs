/*
 * Grid action that shows the same warning as MdlpPostingType3Action and then resolves the row's
 * document through DBO.FN_KIZ_SUB_DOCUMENT. It calls USP_KIZ_DOCUMENT_INVENTORY_SVED_POSTING with
 * a new posting identifier, 'InPosting' and type 3. Unlike that action, it needs only a non-empty
 * row GUID and no IS_KIZ flag. Errors are shown through ValidationUtils.ShowError, using the inner
 * message of a GTINException.
 */
using System;
using System.Data;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.MetaData.Core;

namespace ralraRex.Kiz.Presentations.InvoicePresentation
{
    public class MdlpPostingType3InventoryAction : IPluginGridAction
    {
        public bool IsEnabled(IGridController grid, DataRow row)
        {
            return grid != null && row != null && grid.RowGuid(row) != Guid.Empty;
        }

        public void Execute(IGridController grid, DataRow row)
        {
            var org = grid.RowGuid(row);
            if (org == Guid.Empty)
            {
                ValidationUtils.ShowError("GUID документа не определен");
                return;
            }
            if (!ValidationUtils.ShowWarnYesNo(MdlpPostingType3Action.MESSAGE_702_TYPE_3, false)) return;
            try
            {
                // Generated per call, so each confirmed run passes its own identifier.
                Guid InPostigId = Guid.NewGuid();
                Kz.DB.Query($@"DECLARE @ID_DOCUMENT UNIQUEIDENTIFIER 
                              SET @ID_DOCUMENT = DBO.FN_KIZ_SUB_DOCUMENT('{org}') 
                              EXEC USP_KIZ_DOCUMENT_INVENTORY_SVED_POSTING '{InPostigId}', @ID_DOCUMENT, 'InPosting', 3"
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

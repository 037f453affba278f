/*
 * Grid action that posts the document behind the selected row. The row's GUID is passed to
 * DBO.FN_KIZ_SUB_DOCUMENT, and the resulting identifier goes to USP_KIZ_DOCUMENT with 'Posting'.
 * It is enabled only for rows with a non-empty GUID and a true KIZ_CAN_POSTING. Errors are shown
 * in a message box, using the inner message of a GTINException.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.MetaData.Core;

namespace ralraRex.Kiz.Presentations.InvoicePresentation
{
    public class MdlpPostingAction : IPluginGridAction
    {
        public bool IsEnabled(IGridController grid, DataRow row)
        {
            return grid.RowGuid(row) != Guid.Empty && Utils.GetBool(row, "KIZ_CAN_POSTING");
        }

        public void Execute(IGridController grid, DataRow row)
        {
            var org = grid.RowGuid(row);
            if (org == Guid.Empty)
            {
                MessageBox.Show("GUID документа не определен", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            try
            {
                Kz.DB.Query($@"DECLARE @ID_DOCUMENT UNIQUEIDENTIFIER SET @ID_DOCUMENT = DBO.FN_KIZ_SUB_DOCUMENT('{org}') EXEC USP_KIZ_DOCUMENT @ID_DOCUMENT, 'Posting'")
                        .ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                var exGTIN = ex as GTINException;
                var exMessage = exGTIN != null ? exGTIN.Exception.Message : ex.Message;
                MessageBox.Show(exMessage, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}

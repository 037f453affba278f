/*
 * Grid action that, for a row with a non-empty ID_INVOICE_GLOBAL, calls
 * USP_KIZ_INVOICE_INFO_BIND_WITH_CHECK with that identifier and shows any failure in an error box.
 * IsEnabled and Execute apply the same empty-GUID test, so Execute's own message appears only if
 * it is invoked while disabled.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.MetaData.Core;
namespace ralraRex.Kiz.Presentations.InvoicePresentation
{
    public class MdlpInvoiceBindingAction : IPluginGridAction
    {
        public bool IsEnabled(IGridController grid, DataRow row)
        {
            Guid org = Utils.GetGuid(row, "ID_INVOICE_GLOBAL");
            return org != Guid.Empty;
        }

        public void Execute(IGridController grid, DataRow row)
        {
            var id_GLOBAL = Utils.GetGuid(row, "ID_INVOICE_GLOBAL");
            if (id_GLOBAL == Guid.Empty)
            {
                MessageBox.Show("Данные в МДЛП не запрашивались", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            try
            {
                Kz.DB.SP("USP_KIZ_INVOICE_INFO_BIND_WITH_CHECK")
                        .Param("@ID_INVOICE_GLOBAL", id_GLOBAL, SqlDbType.UniqueIdentifier)
                        .ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                var exGTIN = ex as GTINException;
                // For a GTINException, the message of its wrapped Exception is shown instead of
                // the outer one.
                var exMessage = exGTIN != null ? exGTIN.Exception.Message : ex.Message;
                MessageBox.Show(exMessage, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }
    }
}

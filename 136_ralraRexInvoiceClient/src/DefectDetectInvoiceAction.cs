/*
 * Grid action that looks up defect items for the invoice in the current row and either opens a
 * dialog listing them or reports that none were found. It is enabled only when a row is present
 * and the Pharmacy module is licensed.
 */
using System; 
using System.Data;
using System.Windows.Forms;
using ralraRex.Dictionary.Server;
using ralraRex.MetaData;
using ralraRex.MetaData.Core;

namespace ralraRex.Invoice.Client
{
    public class DefectDetectInvoiceAction : IPluginGridAction
    {
        private readonly GOODS_DEFECT_BL _goodsDefectBl = new GOODS_DEFECT_BL();

        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            long id_invoice;
            // When ID_INVOICE does not parse as a long, for example a DBNull whose text is empty,
            // the action does nothing at all and shows no message.
            if (Int64.TryParse(row["ID_INVOICE"].ToString(), out id_invoice))
            {
                var table = _goodsDefectBl.GetDefectItemsForInvoice(id_invoice, true);
                if (table.Rows.Count > 0)
                {
                    // The dialog is shown modally and disposed as soon as it closes.
                    using (var useDefect = new FormDefectDetect(table))
                    {
                        useDefect.ShowDialog();
                    }
                }
                else
                {
                    MessageBox.Show("Фальсификатов не обнаружено.", "Поиск фальсификатов", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                }
            }
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null && LicenseChecker.TryModuleLicensed(LicensedModules.Pharmacy);
        }

        #endregion
    }
}

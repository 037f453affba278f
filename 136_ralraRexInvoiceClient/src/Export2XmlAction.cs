/*
 * Grid action that exports each selected invoice in PROC state to XML under the Export folder of
 * the application directory. Rows in any other state are skipped. The action is enabled as soon as
 * one selected row is in PROC state.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using ralraRex.Export2Sst;
using ralraRex.MetaData.Core;

namespace ralraRex.Invoice.Client
{
    public class Export2XmlAction : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            string exportDir = Path.Combine(Utils.AppDir(), "Export");

            // The row argument is ignored. Only the grid's selected rows are exported, each
            // through USP_EXPORT_INVOICE_2_XML keyed by that row's guid.
            foreach (DataRow dataRow in gridController.SelectedRows())
            {
                string state = Utils.GetString(dataRow, "DOCUMENT_STATE");
                if (state == "PROC")
                {
                    Export2Invoice document = new Export2Invoice();
                    document.Export("USP_EXPORT_INVOICE_2_XML", gridController.RowGuid(dataRow));
                    document.Save(exportDir);
                }
            }
            // The message is shown once after the loop, even when no selected row was exported.
            Logger.ShowInfo(String.Format("Выбранные документ(ы) экспортированы в {0}", exportDir));
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            foreach (DataRow dataRow in gridController.SelectedRows())
            {
                string state = Utils.GetString(dataRow, "DOCUMENT_STATE");
                if (state == "PROC")
                    return true;
            }
            return false;
        }

        #endregion
    }
}

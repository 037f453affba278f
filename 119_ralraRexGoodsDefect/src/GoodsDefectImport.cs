/*
 * Grid plugin action that opens the goods defect import dialog modally and then refreshes the
 * grid. Both enabling and running the action depend on the Waybill module license.
 */
using System.Windows.Forms;
using ralraRex.MetaData.Core;
using ralraRex.GoodsDefect.Client;
using System.Data;
using ralraRex.MetaData;

namespace ralraRex.GoodsDefect
{
    public class GoodsDefectImport : IPluginGridAction
    {
        #region IAction Members
        public void Execute(IGridController gridController, DataRow row)
        {
            LicenseChecker.IsModuleLicensed(LicensedModules.Waybill);

            using (GoodsDefectImportForm form = new GoodsDefectImportForm())
            {
                form.Init();
                form.ShowDialog();
            }

            // Runs after the dialog closes, whether or not anything was imported.
            gridController.RefreshData();
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return LicenseChecker.TryModuleLicensed(LicensedModules.Waybill);
        }
        #endregion
    }
}

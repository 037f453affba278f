/*
 * Opens the goods defect journal editor in copy mode for the selected grid row through
 * GoodsDefectJournalController, then refreshes the grid once Edit returns.
 */
using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using System.Data;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using System.Data.SqlClient;
using ralraRex.GoodsDefect.Client;

namespace ralraRex.GoodsDefect.Client
{
    //Копирование товара из settings в журнале документов
    public class GoodsDefectJournalItemCopy : DefectJournalBaseAction, IPluginGridAction
    {
        #region IPluginGridAction Members

        public override void Execute(IGridController gridController, DataRow row)
        {
            GoodsDefectJournalController controller = new GoodsDefectJournalController(gridController);
            controller.Edit(new DataRowItem(gridController, row), EEditMode.Copy);
            gridController.RefreshData();
        }

        public override bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Needs both a selected row, as the source for the copy, and a licensed GoodsDefect
            // module.
            return (row != null) && (LicenseChecker.TryModuleLicensed(LicensedModules.GoodsDefect));
        }
        #endregion
    }
}

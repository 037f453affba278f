using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using System.Data;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using System.Data.SqlClient;

namespace ralraRex.GoodsDefect.Client
{
    //Редактирование товара из settings в журнале документов
    public class GoodsDefectJournalItemEdit : DefectJournalBaseAction, IPluginGridAction
    {
        #region IPluginGridAction Members

        // выполнение Редактирования товара из settings в журнал документов
        public override void Execute(IGridController gridController, DataRow row)
        {
            GoodsDefectJournalController controller = new GoodsDefectJournalController(gridController);
            // Edit mode loads the stored record of the current row; the refresh afterwards shows
            // the saved changes.
            controller.Edit(new DataRowItem(gridController, row), EEditMode.Edit);
            gridController.RefreshData();
        }

        // доступно для редактирования только если есть лицензия
        public override bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Needs a selected row and a licensed module.
            return (row != null) && (LicenseChecker.TryModuleLicensed(LicensedModules.GoodsDefect));
        }

        #endregion
    }
}

using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using System.Data;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using System.Data.SqlClient;

namespace ralraRex.GoodsDefect.Client
{
    // Добавление товара из settings в журнал документов
    public class GoodsDefectJournalItemAdd : DefectJournalBaseAction, IPluginGridAction
    {
        #region IPluginGridAction Members

        // выполнение Добавления товара из settings в журнал документов
        public override void Execute(IGridController gridController, DataRow row)
        {
            GoodsDefectJournalController controller = new GoodsDefectJournalController(gridController);
            
            // Insert mode opens an empty editor; the refresh afterwards shows the new record.
            controller.Edit(new MetaData.Client.DataRowItem(gridController, row), EEditMode.Insert);
            gridController.RefreshData();
        }

        // доступно для добавления только если есть лицензия
        public override bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Unlike edit, copy and delete, adding needs no selected row, only the module license.
            return (LicenseChecker.TryModuleLicensed(LicensedModules.GoodsDefect));
        }

        #endregion
    }
}

using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using System.Data;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using System.Data.SqlClient;

namespace ralraRex.GoodsDefect.Client
{
    // Класс для формирования позиций в документе проверка на брак
    
    public class FormingGoodsDefect : IPluginGridAction
    {
        #region IPluginGridAction Members


        // выполнение формирования товаров для проверки
        public void Execute(IGridController gridController, DataRow row)
        {
            // The form is initialised before it is shown and disposed when the dialog closes; the
            // grid row is not passed to it.
            using (GoodsDefectForm form = new GoodsDefectForm())
            {
                form.Init();
                form.ShowDialog();
            }
        }

        // доступно для формирования товаров только если есть лицензия
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Needs a selected row and a licensed module.
            return (row != null) && LicenseChecker.TryModuleLicensed(LicensedModules.GoodsDefect);
        }
        #endregion
    }

}

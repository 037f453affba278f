/*
 * Grid action that sends the GUID of the selected row, read through a DataRowItem, to
 * GoodsDefect_BL.SaveTestDefect; it is enabled for any selected row when the GoodsDefect module is
 * licensed.
 */
using System;
using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using ralraRex.GoodsDefect.Server;
using System.Data;
using ralraRex.MetaData.Client;

namespace ralraRex.GoodsDefect.Client
{
    public class MoveToTestDefect : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            GoodsDefect_BL goodsDef_BL = new GoodsDefect_BL(); //ссылка на бизнес-логику для товаров проверки на брак

            GoodsDefectJournalController controller = new GoodsDefectJournalController(gridController);

            // The DataRowItem is built only to obtain the row's Guid.
            goodsDef_BL.SaveTestDefect(
                (
                new DataRowItem(gridController, row)).Guid
            );
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return (row != null) && LicenseChecker.TryModuleLicensed(LicensedModules.GoodsDefect);
        }

        #endregion
    }
}

/*
 * Grid action that deletes old price-list item prices. It asks for a number of days in a dialog,
 * and only on OK passes that count to the business layer and logs the text it returns. The cursor
 * is reset to the default in all cases, including when the call throws. The action is enabled only
 * while the price-list module is licensed.
 */
using System.Windows.Forms;
using System.Data;
using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using ralraRex.PriceList.PriceList.Server;

namespace ralraRex.PriceList.PriceList.Client
{
    public class PriceListItemPriceDeleteOld : IPluginGridAction
    {
        public void Execute(MetaData.Core.IGridController gridController, DataRow row)
        {
            try
            {
                PeriodsClearHistoryForm frm = new PeriodsClearHistoryForm();
                frm.ShowDialog();
                if (frm.DialogResult == System.Windows.Forms.DialogResult.OK)
                {
                    PRICE_LIST_BL bl = new PRICE_LIST_BL();
                    string resut = bl.PriceListItemPriceDeleteOld(frm.QtyDays);
                    Logger.Info(resut);

                }
            }
            finally
            {
                // Runs even after a cancel or an exception, so the cursor is restored on every
                // path.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }
        public bool IsEnabled(MetaData.Core.IGridController gridController, DataRow row)
        {
            return LicenseChecker.TryModuleLicensed(LicensedModules.PriceList);
        }
    }
}

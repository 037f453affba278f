/*
 * Creates a deferred cheque for the current order through the order data manager, then refreshes
 * that row.
 */
using System.Data;
using System.Windows.Forms;
using ralraRex.CommonEx;
using ralraRex.EShop.Data.Managers;
using ralraRex.EShop.Interfaces.Interfaces;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.EShop.Actions.Order
{
    public class CreateDeferredCheque : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            var guid = gridController.RowGuid();
            var oddManager = new EShopOrderDataManager();
            oddManager.CreateDeferredCheque(guid);
            gridController.RefreshRow(guid);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            if (row != null)
            {
                // STATUS is compared as text against the enum's number turned into a string. A
                // partially assembled order qualifies only when system option
                // ASSEMBLER_SKIP_CONTROL is "1". In either case the contractor must then pass
                // Utils.IsContractorSelf.
                if (Utils.GetString(row, "STATUS") == ((int)OrderStatus.Assembled).ToString()
                    || (Utils.GetString(row, "STATUS") == ((int)OrderStatus.PartiallyAssembled).ToString()
                        && SysOption.GetValue("ASSEMBLER_SKIP_CONTROL") == "1"))
                {
                    return Utils.IsContractorSelf(Utils.GetGuid(row, "ID_CONTRACTOR_GLOBAL"));
                }
            }
            return false;
        }
    }
}

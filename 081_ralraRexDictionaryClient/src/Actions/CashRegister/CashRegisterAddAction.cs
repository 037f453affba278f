/*
 * Grid action that creates a new cash register object, lets the business layer apply its extended
 * settings, then fixes two sync defaults. It opens the edit dialog on that object and reloads the
 * grid once the dialog closes, whatever result it returns. The action is always enabled.
 */
using System.Collections.Generic;
using ralraRex.MetaData.Core;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;

namespace ralraRex.Dictionary.Client.Actions.CashRegister
{
    public class CashRegisterAddAction : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, System.Data.DataRow row)
        {
            using (FrmCashRegisterEdit frm = new FrmCashRegisterEdit())
            {
                CASH_REGISTER item = new CASH_REGISTER();
                CASH_REGISTER2_BL bl = new CASH_REGISTER2_BL();
                bl.InitExtSetting(item);

                // These defaults are set after InitExtSetting, so they replace any values it gave
                // these two fields.
                item.SYNC_FREQUENCY = 1;
                item.SYNC_ENTITY_BIT_MAP = 63;

                frm.CashRegister = item;
                frm.ShowDialog();

                gridController.RefreshData();
            }
        }

        public bool IsEnabled(IGridController gridController, System.Data.DataRow row)
        {
            return true;
        }

        #endregion
    }
}

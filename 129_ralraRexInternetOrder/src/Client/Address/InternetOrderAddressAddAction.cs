/*
 * Grid action that creates an address for the contractor in the grid's @ID_CONTRACTOR parameter
 * through the address form, saves it, and shows it in the grid.
 */
#region using ...

using System;
using System.Data;
using System.Windows.Forms;
using ralraRex.InternetOrder.BusinessLogic;
using ralraRex.InternetOrder.BusinessObjects;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using DevExpress.XtraGrid.Views.Grid;

#endregion using ...

namespace ralraRex.InternetOrder.Client.Address
{
    public class InternetOrderAddressAddAction : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            using (FrmInternetOrderAddress f = new FrmInternetOrderAddress())
            {
                var address = new INTERNET_ORDER_ADDRESS();
                // A new GUID is assigned before the dialog so that, after saving, the row can be
                // refreshed and selected by it.
                address.ID_INTERNET_ORDER_ADDRESS_GLOBAL = Guid.NewGuid();
                address.ID_CONTRACTOR = (long)gridController.PluginForm.Grid(0).GetParameterValue("@ID_CONTRACTOR");
                f.Address = address;

                // Nothing is saved if the dialog is cancelled.
                if (f.ShowDialog() == DialogResult.OK)
                {
                    new INTERNET_ORDER_BL().AddAddress(f.Address);
                    gridController.RefreshRow(address.ID_INTERNET_ORDER_ADDRESS_GLOBAL);
                    ((GridController)gridController).SelectRowByGuid(address.ID_INTERNET_ORDER_ADDRESS_GLOBAL);
                }
            }
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Adding needs no selected row, so the action is always enabled.
            return true;
        }

        #endregion IPluginGridAction Members
    }
}

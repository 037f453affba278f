/*
 * Grid action that edits the selected address text in the address form and saves it, refreshing
 * only that row.
 */
#region using ...

using System.Data;
using System.Windows.Forms;
using ralraRex.InternetOrder.BusinessLogic;
using ralraRex.InternetOrder.BusinessObjects;
using ralraRex.MetaData.Core;

#endregion using ...

namespace ralraRex.InternetOrder.Client.Address
{
    public class InternetOrderAddressEditAction : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            using (FrmInternetOrderAddress f = new FrmInternetOrderAddress())
            {
                var address = new INTERNET_ORDER_ADDRESS();
                // The address object is rebuilt from the grid row and the grid's @ID_CONTRACTOR
                // parameter rather than loaded, so only these fields reach the form and
                // EditAddress.
                address.ID_INTERNET_ORDER_ADDRESS_GLOBAL = (System.Guid)row["ID_INTERNET_ORDER_ADDRESS_GLOBAL"];
                address.ID_CONTRACTOR = (long)gridController.PluginForm.Grid(0).GetParameterValue("@ID_CONTRACTOR");
                address.ADDRESS = row["ADDRESS"].ToString();
                f.Address = address;

                if (f.ShowDialog() == DialogResult.OK)
                {
                    new INTERNET_ORDER_BL().EditAddress(f.Address);
                    gridController.RefreshRow(address.ID_INTERNET_ORDER_ADDRESS_GLOBAL);
                }
            }
        }
        /// <summary>
        /// Enabled only with a selected row, since Execute reads the row's columns without a null
        /// check.
        /// </summary>
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;
        }

        #endregion IPluginGridAction Members
    }
}

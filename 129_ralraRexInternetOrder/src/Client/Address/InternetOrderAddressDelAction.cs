/*
 * Grid action that deletes the selected address after the user confirms, then reloads the whole
 * grid.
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
    public class InternetOrderAddressDelAction : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            if (row == null)
            {
                return;
            }

            var address = new INTERNET_ORDER_ADDRESS();
            // Only the GUID is filled in, so DeleteAddress receives no other address fields.
            address.ID_INTERNET_ORDER_ADDRESS_GLOBAL = (System.Guid)row["ID_INTERNET_ORDER_ADDRESS_GLOBAL"];

            // Only a Yes answer deletes; No and Cancel both leave the address in place.
            if (address != null)
            if ((MessageBox.Show("Действительно хотите удалить адрес?", "Вопрос", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes))
            {
                new INTERNET_ORDER_BL().DeleteAddress(address);
                gridController.RefreshData();
            }
        }
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Disabled without a selected row, matching the null check in Execute.
            return row != null;
        }

        #endregion IPluginGridAction Members
    }
}

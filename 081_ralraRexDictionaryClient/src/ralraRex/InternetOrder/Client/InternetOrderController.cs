/*
 * Static helpers that show modal forms to create or edit internet-order employees and addresses,
 * and a plugin picker to choose a discount program. The Add methods return a new object with a
 * fresh global Guid only when the user confirms, and null otherwise. The Edit methods pass an
 * existing object to the form and return nothing. Each form or view is disposed when its using
 * block ends.
 */
using System;
using System.Windows.Forms;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData.Client;
using ralraRex.InternetOrder.BusinessObjects;

namespace ralraRex.InternetOrder.Client
{
    public class InternetOrderController
    {
        public static INTERNET_ORDER_EMPLOYEE AddEmployee(long ID_CONTRACTOR)
        {
            using (FrmInternetOrderEmployee frm = new FrmInternetOrderEmployee())
            {
                frm.Employee = new INTERNET_ORDER_EMPLOYEE();
                // The contractor id is set before the dialog opens, so the form receives an
                // employee already tied to the given contractor.
                frm.Employee.ID_CONTRACTOR = ID_CONTRACTOR;
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    // The Guid is assigned only after OK, so a cancelled dialog produces no
                    // identifier.
                    frm.Employee.ID_INTERNET_ORDER_EMPLOYEE_GLOBAL = Guid.NewGuid();
                    return frm.Employee;
                }
                return null;
            }
        }

        public static void EditEmployee(INTERNET_ORDER_EMPLOYEE employee)
        {
            using (FrmInternetOrderEmployee frm = new FrmInternetOrderEmployee())
            {
                frm.Employee = employee;
                // The dialog result is not checked, so callers cannot tell whether the user
                // confirmed.
                frm.ShowDialog();
            }
        }

        public static INTERNET_ORDER_ADDRESS AddAddress()
        {
            using (FrmInternetOrderAddress frm = new FrmInternetOrderAddress())
            {
                frm.Address = new INTERNET_ORDER_ADDRESS();
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    frm.Address.ID_INTERNET_ORDER_ADDRESS_GLOBAL = Guid.NewGuid();
                    return frm.Address;
                }
                return null;
            }
        }

        public static void EditAddress(INTERNET_ORDER_ADDRESS address)
        {
            using (FrmInternetOrderAddress frm = new FrmInternetOrderAddress())
            {
                frm.Address = address;
                frm.ShowDialog();
            }
        }

        public static INTERNET_ORDER_DP AddDp()
        {
            using (PluginFormView frm = AppManager.GetPluginView("DISCOUNT2_PROGRAM"))
            {
                frm.Show(MetaData.Core.ESelectMode.MultiSimple);
                // An unsuccessful selection yields null, like a cancelled Add dialog.
                if (!frm.SelectResult) return null;
                // The result is built from the selected row of the first grid: its Guid becomes
                // the discount program reference and its Text the name.
                DataRowItem item = new DataRowItem(frm.Grid(0), frm.Grid(0).SelectedRow());
                return new INTERNET_ORDER_DP()
                {
                    ID_DISCOUNT2_PROGRAM_GLOBAL = item.Guid,
                    ID_INTERNET_ORDER_DP_GLOBAL = Guid.NewGuid(),
                    NAME = item.Text
                };
            }
        }
    }
}

/*
 * Grid actions that add, delete and edit employees of a contractor. Add and edit take the
 * contractor id from the first grid's @ID_CONTRACTOR parameter and show the employee in
 * FrmInternetOrderEmployee; changes are persisted only when the dialog returns OK. Every change
 * goes through INTERNET_ORDER_BL, after which the grid is refreshed. Add and delete also change
 * the grid's DataSource rows directly, while edit relies on RefreshData alone. Each IsEnabled
 * returns true, so the actions are always offered.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ralraRex.InternetOrder.Client;
using ralraRex.InternetOrder.BusinessObjects;
using ralraRex.InternetOrder.BusinessLogic;
using System.Data;

namespace ralraRex.InternetOrder.Employee
{
    public class EmployeeAddAction : ralraRex.MetaData.Core.IPluginGridAction
    {
        public void Execute(MetaData.Core.IGridController gridController, DataRow row)
        {
            using (FrmInternetOrderEmployee frmEmployee = new FrmInternetOrderEmployee())
            {
                INTERNET_ORDER_EMPLOYEE employee = new INTERNET_ORDER_EMPLOYEE();


                // The Guid is generated here before the dialog opens, so the same id is saved and
                // also written into the new grid row.
                employee.ID_INTERNET_ORDER_EMPLOYEE_GLOBAL = Guid.NewGuid();
                // Unboxing requires the parameter value to be a boxed long; a null or differently
                // typed value throws here.
                employee.ID_CONTRACTOR = (long)gridController.PluginForm.Grid(0).GetParameterValue("@ID_CONTRACTOR");

                frmEmployee.Employee = employee;
                // Only OK saves; any other result discards the new object, and the form is
                // disposed by the using block either way.
                if (frmEmployee.ShowDialog() == DialogResult.OK)
                {

                    INTERNET_ORDER_BL bl = new INTERNET_ORDER_BL();
                    bl.AddEmployee(frmEmployee.Employee);

                    // The saved employee is copied into a new DataSource row so it appears in the
                    // grid. Each column name must exist in the grid's table, or the indexer
                    // throws.
                    DataRow Row = gridController.DataSource.NewRow();

                    Row["ID_INTERNET_ORDER_EMPLOYEE_GLOBAL"] = employee.ID_INTERNET_ORDER_EMPLOYEE_GLOBAL;
                    Row["BIRTHDATE"] = employee.BIRTHDATE;
                    Row["CODE"] = employee.CODE;
                    Row["FIRST_NAME"] = employee.FIRST_NAME;
                    Row["INFO"] = employee.INFO;
                    Row["JOB"] = employee.JOB;
                    Row["LAST_NAME"] = employee.LAST_NAME;
                    Row["MIDDLE_NAME"] = employee.MIDDLE_NAME;
                    Row["ROOM"] = employee.ROOM;
                    Row["SEX"] = employee.SEX;
                    Row["TEL_1"] = employee.TEL_1;
                    Row["TEL_2"] = employee.TEL_2;
                    Row["ID_CONTRACTOR"] = employee.ID_CONTRACTOR;
                    Row["ID_INTERNET_ORDER_ADDRESS_GLOBAL"] = employee.ID_INTERNET_ORDER_ADDRESS_GLOBAL;
                    gridController.DataSource.Rows.Add(Row);
                    gridController.RefreshData();
                }
            }
        }

        public bool IsEnabled(MetaData.Core.IGridController gridController, DataRow row)
        {
            return true;
        }
    }
    public class EmployeeDelAction : ralraRex.MetaData.Core.IPluginGridAction
    {
        public void Execute(MetaData.Core.IGridController gridController, DataRow row)
        {
            // Deletion needs only the id, so the other employee fields are left at their defaults.
            if (row == null) return;
            INTERNET_ORDER_EMPLOYEE employee = new INTERNET_ORDER_EMPLOYEE();
            employee.ID_INTERNET_ORDER_EMPLOYEE_GLOBAL = (Guid)row["ID_INTERNET_ORDER_EMPLOYEE_GLOBAL"];

            // Only a Yes answer deletes; No and Cancel both leave the employee and the row
            // untouched.
            if (employee != null)
                if (MessageBox.Show("Действительно хотите удалить сотрудника?", "Вопрос", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    INTERNET_ORDER_BL bl = new INTERNET_ORDER_BL();
                    bl.DeleteEmployee(employee);
                    // The row is removed locally after the server call so the grid matches the
                    // deletion.
                    gridController.DataSource.Rows.Remove(row);
                    gridController.RefreshData();
                }
        }

        public bool IsEnabled(MetaData.Core.IGridController gridController, DataRow row)
        {
            return true;
        }
    }
    public class EmployeeEditAction : ralraRex.MetaData.Core.IPluginGridAction
    {
        public void Execute(MetaData.Core.IGridController gridController, DataRow row)
        {
            using (FrmInternetOrderEmployee frmEmployee = new FrmInternetOrderEmployee())
            {
                // A missing row returns before the dialog is shown, and the using block still
                // disposes the form.
                if (row == null) return;
                INTERNET_ORDER_EMPLOYEE employee = new INTERNET_ORDER_EMPLOYEE();
                employee.ID_INTERNET_ORDER_EMPLOYEE_GLOBAL = (Guid)row["ID_INTERNET_ORDER_EMPLOYEE_GLOBAL"];
                employee.ID_CONTRACTOR = (long)gridController.PluginForm.Grid(0).GetParameterValue("@ID_CONTRACTOR");
                // Columns that may hold DBNull are checked or read with "as", so empty values
                // are left unset instead of being cast directly.
                if (row["BIRTHDATE"] != System.DBNull.Value) employee.BIRTHDATE = (DateTime)row["BIRTHDATE"];
                employee.CODE = row["CODE"] as string;
                employee.FIRST_NAME = row["FIRST_NAME"] as string;
                employee.INFO = row["INFO"] as string;
                employee.JOB = row["JOB"] as string;
                employee.LAST_NAME = row["LAST_NAME"] as string;
                employee.MIDDLE_NAME = row["MIDDLE_NAME"] as string;
                employee.ROOM = row["ROOM"] as string;
                if (row["SEX"] != System.DBNull.Value) employee.SEX = (bool)row["SEX"];
                employee.TEL_1 = row["TEL_1"] as string;
                employee.TEL_2 = row["TEL_2"] as string;
                // A DBNull address id leaves the employee's address field at its default.
                if (row["ID_INTERNET_ORDER_ADDRESS_GLOBAL"] != System.DBNull.Value) employee.ID_INTERNET_ORDER_ADDRESS_GLOBAL = (Guid)row["ID_INTERNET_ORDER_ADDRESS_GLOBAL"];

                frmEmployee.Employee = employee;
                if (frmEmployee.ShowDialog() == DialogResult.OK)
                {
                    INTERNET_ORDER_BL bl = new INTERNET_ORDER_BL();
                    // Unlike add and delete, the edited DataRow is not updated here; the grid
                    // changes only through RefreshData.
                    bl.EditEmployee(frmEmployee.Employee);
                    gridController.RefreshData();

                }
            }

        }

        public bool IsEnabled(MetaData.Core.IGridController gridController, DataRow row)
        {
            return true;
        }
    }
}

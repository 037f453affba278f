/*
 * Runs the checks needed before controlling an assembly. The logged-in user must map to an
 * employee record, which is returned through the out parameter. The assembly named by the row's
 * ID_ASSEMBLY must also have ToControl status in the database. A missing employee shows a message,
 * while a status mismatch returns false without one.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ralraRex.Assembler.Data.DataManagers;
using ralraRex.Assembler.Interfaces.Enums;
using ralraRex.Employee;
using ralraRex.Employee.BusinessObjects;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Assembler.Validators
{
    public class ControllingPreActionValidator
    {
        private EMPLOYEE_BL _employeeBl;
        private AssemblerDataManager _assemblyDm;

        public ControllingPreActionValidator(AssemblerDataManager assemblyDm)
        {
            _assemblyDm = assemblyDm;
            _employeeBl = new EMPLOYEE_BL();
        }

        public bool Validate(IGridController gridController, DataRow row, out EMPLOYEE employee)
        {
            // The user comes from the security context, not from the row.
            if (!_employeeBl.TryGetEmployeeByIdUser(SecurityContextEx.USER_GUID, out employee))
            {
                MessageBoxEx.ShowExc(
                    "Для совершения операции данный пользователь должен быть прикреплен к справочнику сотрудников.");
                return false;
            }

            Guid idDocument = Utils.GetGuid(row, "ID_ASSEMBLY");
            // Read from the data manager rather than the grid row, so a status change made after
            // the grid loaded is caught.
            var assembly = _assemblyDm.GetAssembly(idDocument);

            if (assembly.Status != AssemblyStatus.ToControl)
            {
                return false;
            }

            return true;
        }
    }
}

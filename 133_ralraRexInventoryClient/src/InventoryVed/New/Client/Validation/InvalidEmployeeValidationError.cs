/*
 * Produces a missing-employee error for an inventory document only when the system option for a
 * mandatory employee is exactly "1" and the document's employee ID is the empty Guid.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.BusinessObjects;
using ralraRex.Inventory.BusinessObjects;
using ralraRex.Inventory.Client.InventoryVed.New.BusinessObject;
using ralraRex.Client.Core.OptionsEx;

namespace ralraRex.Inventory.Client.InventoryVed.New.Client.Validation
{
    class InvalidEmployeeValidationError : BaseValidationError
    {
        public InvalidEmployeeValidationError(INVENTORY_VED obj)
        {
            SYS_OPTION opt = ClientConfig.GetSysOption("INVENTORY_VED_EMPLOYEE_MANDATORY");
            if (obj.ID_EMPLOYEE == System.Guid.Empty && opt.VALUE == "1")
                _message = "Не указан сотрудник!";
        }
    }
}

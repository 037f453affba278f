/*
 * Four grid actions (add, edit, delete, restore) for CONTRACTS_MONTH_SUM detail rows reuse generic
 * template actions with ContractsMonthSumController. Each adds one gate: a new ContractsController
 * is asked IsContractLgota, and a true answer disables the action before the template's own
 * IsEnabled runs.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.Contracts.BusinessObjects;
using ralraRex.Contracts.Client.Contract;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Contracts.Client.ContractsMonthSum
{
    public class ContractsMonthSumAdd : TemplateDetailAdd<ContractsMonthSumController, CONTRACTS_MONTH_SUM>
    {
        public override Boolean IsEnabled(IGridController gridController, DataRow row)
        {
            // Unlike the other three actions, add passes the grid controller as well as the row. A
            // true result returns false before TemplateDetailAdd checks grid 0's selection and
            // DATE_DELETED.
            Boolean isContractLgota = new ContractsController().IsContractLgota(gridController, row);
            if (isContractLgota) { return false; }

            return base.IsEnabled(gridController, row);
        }
    }

    public class ContractsMonthSumEdit : TemplateDetailEdit<ContractsMonthSumController, CONTRACTS_MONTH_SUM>
    {
        public override Boolean IsEnabled(IGridController gridController, DataRow row)
        {
            // The check runs first, so a true result short-circuits and base.IsEnabled is never
            // reached.
            Boolean isContractLgota = new ContractsController().IsContractLgota(row);
            if (isContractLgota) { return false; }

            return base.IsEnabled(gridController, row);
        }
    }

    public class ContractsMonthSumDelete : TemplateDetailDelete<ContractsMonthSumController, CONTRACTS_MONTH_SUM>
    {
        public override Boolean IsEnabled(IGridController gridController, DataRow row)
        {
            Boolean isContractLgota = new ContractsController().IsContractLgota(row);
            if (isContractLgota) { return false; }

            return base.IsEnabled(gridController, row);
        }
    }

    public class ContractsMonthSumRestore : TemplateDetailRestore<ContractsMonthSumController, CONTRACTS_MONTH_SUM>
    {
        public override Boolean IsEnabled(IGridController gridController, DataRow row)
        {
            // Restore uses the same gate, so it is also disabled whenever IsContractLgota is true.
            Boolean isContractLgota = new ContractsController().IsContractLgota(row);
            if (isContractLgota) { return false; }

            return base.IsEnabled(gridController, row);
        }
    }
}

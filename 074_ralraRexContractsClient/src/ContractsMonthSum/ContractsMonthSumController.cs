/*
 * Edits monthly sum rows that belong to a master contract. Setting GridController copies the
 * master START_DATE and END_DATE from the selected row of the plugin form's first grid, so it must
 * be set before Load or the date properties are used. In Add mode, Load links the new row to
 * MasterId and proposes its month from the latest MONTH_FIRST_DAY already in the grid.
 * CheckMonthError lets the form reject a month text that another row already uses.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.Contracts.BusinessObjects;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Contracts.Client.ContractsMonthSum
{
    public class ContractsMonthSumController : TemplateController<ralraRex.Contracts.BusinessObjects.CONTRACTS_MONTH_SUM>
    {
        private DateTime _masterEndDate;
        private DateTime _masterStartDate;

        public override BaseForm EditForm
        {
            get
            {
                return new ContractsMonthSumForm();
            }
        }

        public DateTime MasterStartDate
        {
            get { return _masterStartDate; }
        }

        public DateTime MasterEndDate
        {
            get { return _masterEndDate; }
        }

        public override IGridController GridController
        {
            set
            {
                // The base setter runs first because the next lines read the plugin form through
                // _gridController.
                base.GridController = value;
                // The selected row of grid 0 is read as the master record; its dates stay cached
                // until the grid controller is set again.
                System.Data.DataRow drv = _gridController.PluginForm.Grid(0).SelectedRow();
                this._masterStartDate = ralraRex.MetaData.Core.Utils.GetDate(drv, "START_DATE");
                this._masterEndDate = ralraRex.MetaData.Core.Utils.GetDate(drv, "END_DATE");
            }
        }

        /// <summary>
        /// Returns DateTime.MinValue when the grid has no rows or no row has a later date.
        /// </summary>
        private DateTime GetLastMonthFirstDay(IGridController gridController)
        {
            var lastMonthFirstDay = DateTime.MinValue;
            foreach (DataRow dr in gridController.DataSource.Rows)
            {
                var dt = ralraRex.MetaData.Core.Utils.GetDate(dr, "MONTH_FIRST_DAY");
                if (dt > lastMonthFirstDay)
                    lastMonthFirstDay = dt;

            }
            return lastMonthFirstDay;
        }


        public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
        {
            var monthSum = (ralraRex.Contracts.BusinessObjects.CONTRACTS_MONTH_SUM)base.Load(dataRowItem, editMode);
            if (editMode == EEditMode.Add)
            {
                monthSum.ID_CONTRACTS_GLOBAL = MasterId;
                var lastMonthFirstDay = GetLastMonthFirstDay(_gridController);
                // An empty grid starts at the master start date. Otherwise the month after the
                // latest one is proposed: if the latest row is the first day of March, the new row
                // gets the first day of April.
                monthSum.MONTH_FIRST_DAY = lastMonthFirstDay == DateTime.MinValue
                    ? MasterStartDate
                    : lastMonthFirstDay.AddMonths(1);
            }
            return monthSum;
        }


        public override bool CanModifyObject(IBusinessObject editObject)
        {
            var obj = (ralraRex.Contracts.BusinessObjects.CONTRACTS_MONTH_SUM)editObject;
            // A row is read-only if it is deleted itself or if its master contract is deleted.
            return obj.DATE_DELETED == DateTime.MinValue && !IsMasterDeleted;
        }

        /// <summary>
        /// Returns true when another grid row already has a MONTH text exactly equal to this
        /// object's RowText. The object's own row is skipped by its id, so re-saving an unchanged
        /// month is not flagged.
        /// </summary>
        public bool CheckMonthError(ralraRex.Contracts.BusinessObjects.CONTRACTS_MONTH_SUM contractsMonthSum)
        {
            foreach (DataRow dr in _gridController.DataSource.Rows)
            {
                var id = ralraRex.MetaData.Core.Utils.GetGuid(dr, "ID_CONTRACTS_MONTH_SUM_GLOBAL");
                if (id == contractsMonthSum.ID_CONTRACTS_MONTH_SUM_GLOBAL)
                    continue;
                var monthString = ralraRex.MetaData.Core.Utils.GetString(dr, "MONTH");
                if (monthString == contractsMonthSum.RowText)
                    return true;
            }
            return false;
        }

    }
}

/*
 * Edits one monthly sum of a contract. It copies the record's month, year and amount into three
 * numeric editors and back. Before the record is accepted, it checks the chosen month against the
 * contract's start and end months from the controller, and against months already set for that
 * contract. All failed checks are gathered into one message.
 */
using System;
using System.Text;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Core;
using ralraRex.Contracts.BusinessObjects;
using ralraRex.MetaData.Core;

namespace ralraRex.Contracts.Client.ContractsMonthSum
{
    public partial class ContractsMonthSumForm : ralraRex.CommonEx.Base.ObjectController.BaseForm, ralraRex.CommonEx.Base.ObjectController.IBaseFormMethods
    {
        public ContractsMonthSumForm()
        {
            InitializeComponent();
        }

        #region IBaseFormMethods Members

        public void Object2Control(IBusinessObject editObject)
        {
            CONTRACTS_MONTH_SUM obj = (CONTRACTS_MONTH_SUM)editObject;
            // Only the month and year are shown, so any day other than the first is dropped when
            // the record is written back.
            ralraRexNumericEditMonth.Value = obj.MONTH_FIRST_DAY.Month;
            ralraRexNumericEditYear.Value = obj.MONTH_FIRST_DAY.Year;
            ralraRexNumericSum.Value = obj.MONTH_SUM;
        }

        public void SetControlsState(bool canModify)
        {
            // Cancel is left out, so it stays usable in read-only mode.
            ralraRexNumericEditMonth.Enabled = canModify;
            ralraRexNumericEditYear.Enabled = canModify;
            ralraRexNumericSum.Enabled = canModify;
            bOK.Enabled = canModify;
            bSave.Enabled = canModify;
        }

        public void Control2Object(IBusinessObject editObject)
        {
            CONTRACTS_MONTH_SUM obj = (CONTRACTS_MONTH_SUM)editObject;
            // The day is always set to 1, so year 2024 and month 3 become 2024-03-01. The designer
            // limits month to 1–12 and year to 2000–2100, which keeps this constructor valid.
            obj.MONTH_FIRST_DAY = new DateTime((int)ralraRexNumericEditYear.Value, (int)ralraRexNumericEditMonth.Value, 1);
            obj.MONTH_SUM = ralraRexNumericSum.Value;
        }

        public bool ValidateObject(IBusinessObject editObject)
        {
            CONTRACTS_MONTH_SUM obj = (CONTRACTS_MONTH_SUM)editObject;

            var contractStartDate = ((ContractsMonthSumController)_controller).MasterStartDate;
            var contractEndDate = ((ContractsMonthSumController)_controller).MasterEndDate;

            StringBuilder sb = new StringBuilder();

            // Both contract dates are cut to the first of their month. A contract starting
            // 2024-03-15 therefore still allows March 2024, because 2024-03-01 is not earlier than
            // 2024-03-01.
            contractStartDate = new DateTime(contractStartDate.Year, contractStartDate.Month, 1);
            // An end date of DateTime.MinValue means the contract has no end, so it is neither cut
            // here nor checked below.
            if (contractEndDate > DateTime.MinValue)
            {
                contractEndDate = new DateTime(contractEndDate.Year, contractEndDate.Month, 1);
            }

            bool bError = false;
            if (obj.MONTH_FIRST_DAY < contractStartDate)
            {
                sb.AppendLine("Действие договора начинается позже выбранного периода.");
                bError = true;
            }
            if (contractEndDate > DateTime.MinValue && contractEndDate < obj.MONTH_FIRST_DAY)
            {
                sb.AppendLine("Действие договора заканчивается раньше выбранного периода.");
                bError = true;
            }
            if (CheckMonthError(obj))
            {
                sb.AppendLine("Такой период у данного договора уже задан.");
                bError = true;
            }
            // Every check runs before this point, so all problems are reported at once.
            if (bError)
            {
                Logger.ShowMessage(sb.ToString(), 5000, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        private bool CheckMonthError(CONTRACTS_MONTH_SUM obj)
        {
            return ((ContractsMonthSumController)_controller).CheckMonthError(obj);
        }

        public string DocumentType
        {
            get { return "Задание сумм Договора по периодам"; }
        }
        #endregion
    }
}

/*
 * Moves a CURRENT_ACCOUNT between the object and two text boxes for the BaseForm edit cycle.
 * Object2Control fills the boxes, SetControlsState enables them only when modification is allowed,
 * Control2Object writes the text back, and ValidateObject leaves the checks to the form's
 * controller.
 */
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.Dictionary.BusinessObjects;

namespace ralraRex.Dictionary.Client.CurrentAccount
{
    /// <summary>
    /// Форма редактирования расчётного счёта контрагента: номер счёта и корреспондентский счёт.
    /// </summary>
    public partial class CurrentAccountForm : BaseForm, IBaseFormMethods
    {
        public CurrentAccountForm()
        {
            InitializeComponent();
        }

        #region IBaseFormMethods Implementation

        public void Object2Control(IBusinessObject editObject)
        {
            // The cast throws InvalidCastException if the form is given any other business object.
            var account = (CURRENT_ACCOUNT)editObject;
            tbAccount.Text = account.CURRENT_ACCOUNT_NAME;
            tbCorrAccount.Text = account.CORR_ACCOUNT;
        }

        public void SetControlsState(bool canModify)
        {
            tbAccount.Enabled = canModify;
            tbCorrAccount.Enabled = canModify;
        }

        public void Control2Object(IBusinessObject editObject)
        {
            var account = (CURRENT_ACCOUNT)editObject;
            // Leading and trailing spaces are dropped before the values reach the object.
            account.CURRENT_ACCOUNT_NAME = tbAccount.Text.Trim();
            account.CORR_ACCOUNT = tbCorrAccount.Text.Trim();
        }

        public bool ValidateObject(IBusinessObject editObject)
        {
            return ((CurrentAccountController)_controller).Validate(editObject);
        }

        public string DocumentType
        {
            get { return "Расчётный счёт"; }
        }

        #endregion
    }
}

/*
 * Edit form for multi-company settings that copies the settings' contractor list into a
 * multi-select control and back. Object2Control and Control2Object both cast the edited object to
 * MultiCompanySettings. Validation is handed to the form's controller, cast to
 * MultiCompanySettingsController.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Client;

namespace ralraRex.Client.Core
{
    public partial class MultiCompanyForm : BaseForm, IBaseFormMethods
    {
        public MultiCompanyForm()
        {
            InitializeComponent();
        }

        #region IBaseFormMethods Members

        public void Object2Control(IBusinessObject editObject)
        {
            var multiCompany = (MultiCompanySettings)editObject;

            // Clearing first keeps items from a previously shown object out of the new list.
            this.ucMultiCompany.Clear();
            foreach (DataRowItem v in multiCompany.Contractors)
            {
                ucMultiCompany.Items.Add(v);
            }
        }

        public void SetControlsState(bool canModify)
        {
            ucMultiCompany.Enabled = canModify;
        }

        public void Control2Object(IBusinessObject editObject)
        {
            var multiCompany = (MultiCompanySettings)editObject;

            // The list is replaced rather than merged, so items removed in the control also drop
            // out of the settings.
            multiCompany.Contractors.Clear();
            multiCompany.Contractors.AddRange((IEnumerable<DataRowItem>)ucMultiCompany.Items);
        }

        public bool ValidateObject(IBusinessObject editObject)
        {
            return ((MultiCompanySettingsController)_controller).ValidateObject(editObject);
        }

        public string DocumentType
        {
            get { return "Многофирменный учет"; }
        }

        #endregion
    }
}

/*
 * Edit form for an MKB-10 code or group that implements IBaseFormMethods on top of BaseForm. It
 * fills the code and name boxes from an MKB10Object, enables or disables them, reads them back and
 * passes validation to the controller.
 */
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.Dictionary.BusinessObjects;

namespace ralraRex.Dictionary.Client.MKB10
{
    /// <summary>
    /// Форма редактирования кода МКБ-10 или его группы: код и наименование.
    /// </summary>
    public partial class MKB10Form : BaseForm, IBaseFormMethods
    {
        public MKB10Form()
        {
            InitializeComponent();
        }

        #region IBaseFormMethods Implementation

        public void Object2Control(IBusinessObject editObject)
        {
            var obj = (MKB10Object)editObject;
            tbCode.Text = obj.CODE;
            tbName.Text = obj.NAME;
        }

        public void SetControlsState(bool canModify)
        {
            tbCode.Enabled = canModify;
            tbName.Enabled = canModify;
        }

        public void Control2Object(IBusinessObject editObject)
        {
            var obj = (MKB10Object)editObject;
            // Both values are trimmed, so leading or trailing spaces never reach the object.
            obj.CODE = tbCode.Text.Trim();
            obj.NAME = tbName.Text.Trim();
        }

        public bool ValidateObject(IBusinessObject editObject)
        {
            // The cast assumes the form belongs to an MKB10Controller; any other controller type
            // makes it throw.
            return ((MKB10Controller)_controller).Validate(editObject);
        }

        public string DocumentType
        {
            get { return "Код МКБ-10"; }
        }

        #endregion
    }
}

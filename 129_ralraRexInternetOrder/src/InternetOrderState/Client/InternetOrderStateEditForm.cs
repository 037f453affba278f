// Written for the build: the edit form was missing from the first commit; InternetOrderStateController opens it.
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.InternetOrder.Client;

namespace ralraRex.InternetOrder.InternetOrderState.Client
{
    /// <summary>
    /// Состояние интернет-заказа
    /// </summary>
    public class InternetOrderStateEditForm : NameDictionaryEditForm
    {
        public override string DocumentType
        {
            get { return "Состояние интернет-заказа"; }
        }

        public override void Object2Control(IBusinessObject editObject)
        {
            tbName.Text = ((BusinessObjects.InternetOrderState)editObject).NAME;
        }

        public override void Control2Object(IBusinessObject editObject)
        {
            ((BusinessObjects.InternetOrderState)editObject).NAME = tbName.Text;
        }

        public override bool ValidateObject(IBusinessObject editObject)
        {
            return ((InternetOrderStateController)_controller).Validate(editObject);
        }
    }
}

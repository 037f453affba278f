// Written for the build: the edit form was missing from the first commit; InternetOrderSourceController opens it.
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.InternetOrder.Client;

namespace ralraRex.InternetOrder.InternetOrderSource.Client
{
    /// <summary>
    /// Источник интернет-заказа
    /// </summary>
    public class InternetOrderSourceEditForm : NameDictionaryEditForm
    {
        public override string DocumentType
        {
            get { return "Источник интернет-заказа"; }
        }

        public override void Object2Control(IBusinessObject editObject)
        {
            tbName.Text = ((BusinessObjects.InternetOrderSource)editObject).NAME;
        }

        public override void Control2Object(IBusinessObject editObject)
        {
            ((BusinessObjects.InternetOrderSource)editObject).NAME = tbName.Text;
        }

        public override bool ValidateObject(IBusinessObject editObject)
        {
            return ((InternetOrderSourceController)_controller).Validate(editObject);
        }
    }
}

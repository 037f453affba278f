// Written for the build: the edit form was missing from the first commit; InternetOrderDeliveryTimeController opens it.
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.InternetOrder.Client;

namespace ralraRex.InternetOrder.InternetOrderDeliveryTime.Client
{
    /// <summary>
    /// Время доставки
    /// </summary>
    public class InternetOrderDeliveryTimeEditForm : NameDictionaryEditForm
    {
        public override string DocumentType
        {
            get { return "Время доставки"; }
        }

        public override void Object2Control(IBusinessObject editObject)
        {
            tbName.Text = ((BusinessObjects.InternetOrderDeliveryTime)editObject).NAME;
        }

        public override void Control2Object(IBusinessObject editObject)
        {
            ((BusinessObjects.InternetOrderDeliveryTime)editObject).NAME = tbName.Text;
        }

        public override bool ValidateObject(IBusinessObject editObject)
        {
            return ((InternetOrderDeliveryTimeController)_controller).Validate(editObject);
        }
    }
}

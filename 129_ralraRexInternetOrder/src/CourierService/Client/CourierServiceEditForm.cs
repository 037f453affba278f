// Written for the build: the edit form was missing from the first commit; CourierServiceController opens it.
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.InternetOrder.Client;

namespace ralraRex.InternetOrder.CourierService.Client
{
    /// <summary>
    /// Курьерская служба
    /// </summary>
    public class CourierServiceEditForm : NameDictionaryEditForm
    {
        public override string DocumentType
        {
            get { return "Курьерская служба"; }
        }

        public override void Object2Control(IBusinessObject editObject)
        {
            tbName.Text = ((CourierService.BusinessObjects.CourierService)editObject).NAME;
        }

        public override void Control2Object(IBusinessObject editObject)
        {
            ((CourierService.BusinessObjects.CourierService)editObject).NAME = tbName.Text;
        }

        public override bool ValidateObject(IBusinessObject editObject)
        {
            return ((CourierServiceController)_controller).Validate(editObject);
        }
    }
}

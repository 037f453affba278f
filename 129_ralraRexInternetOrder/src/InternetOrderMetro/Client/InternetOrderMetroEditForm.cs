// Written for the build: the edit form was missing from the first commit; InternetOrderMetroController opens it.
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.InternetOrder.Client;

namespace ralraRex.InternetOrder.InternetOrderMetro.Client
{
    /// <summary>
    /// Станция метро
    /// </summary>
    public class InternetOrderMetroEditForm : NameDictionaryEditForm
    {
        public override string DocumentType
        {
            get { return "Станция метро"; }
        }

        public override void Object2Control(IBusinessObject editObject)
        {
            tbName.Text = ((BusinessObjects.InternetOrderMetro)editObject).NAME;
        }

        public override void Control2Object(IBusinessObject editObject)
        {
            ((BusinessObjects.InternetOrderMetro)editObject).NAME = tbName.Text;
        }

        public override bool ValidateObject(IBusinessObject editObject)
        {
            return ((InternetOrderMetroController)_controller).Validate(editObject);
        }
    }
}

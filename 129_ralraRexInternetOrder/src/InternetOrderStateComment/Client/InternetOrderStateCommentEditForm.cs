// Written for the build: the edit form was missing from the first commit; InternetOrderStateCommentController opens it.
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.InternetOrder.Client;

namespace ralraRex.InternetOrder.InternetOrderStateComment.Client
{
    /// <summary>
    /// Комментарий к состоянию интернет-заказа
    /// </summary>
    public class InternetOrderStateCommentEditForm : NameDictionaryEditForm
    {
        public override string DocumentType
        {
            get { return "Комментарий к состоянию интернет-заказа"; }
        }

        public override void Object2Control(IBusinessObject editObject)
        {
            tbName.Text = ((BusinessObjects.InternetOrderStateComment)editObject).NAME;
        }

        public override void Control2Object(IBusinessObject editObject)
        {
            ((BusinessObjects.InternetOrderStateComment)editObject).NAME = tbName.Text;
        }

        public override bool ValidateObject(IBusinessObject editObject)
        {
            return ((InternetOrderStateCommentController)_controller).Validate(editObject);
        }
    }
}

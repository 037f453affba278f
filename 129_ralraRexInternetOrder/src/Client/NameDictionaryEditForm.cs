// Written for the build: the first commit has none of the edit forms of the internet-order
// dictionaries (courier services, order sources, metro stations, delivery times, order states and
// their comments). Each of those objects has a name only, so their forms share this one: the name
// field on BaseForm; the derived form moves the name to and from its object and checks it through
// its controller.
using System.Drawing;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.ObjectController;

namespace ralraRex.InternetOrder.Client
{
    /// <summary>
    /// Форма редактирования справочника из одного наименования.
    /// </summary>
    public abstract class NameDictionaryEditForm : BaseForm, IBaseFormMethods
    {
        protected Label lName;
        protected TextBox tbName;

        protected NameDictionaryEditForm()
        {
            lName = new Label { Text = "Наименование", Location = new Point(12, 15), AutoSize = true };
            tbName = new TextBox { Location = new Point(110, 12), Width = 500, Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
            Controls.Add(lName);
            Controls.Add(tbName);
            ClientSize = new Size(622, 80);
        }

        public abstract string DocumentType { get; }

        public abstract void Object2Control(IBusinessObject editObject);

        public abstract void Control2Object(IBusinessObject editObject);

        public abstract bool ValidateObject(IBusinessObject editObject);

        public void SetControlsState(bool canModify)
        {
            tbName.ReadOnly = !canModify;
        }
    }
}

/*
 * Edits the name of a StorePlaceLevel inside the BaseForm framework. Object2Control loads the name
 * into the text box, and Control2Object writes the trimmed text back. SetControlsState makes the
 * box read-only when modification is not allowed, and ValidateObject passes the check on to the
 * form's controller.
 */
using System.Drawing;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.ObjectController;

namespace ralraRex.Dictionary.Client.StorePlace
{
    /// <summary>
    /// Уровень места хранения: наименование.
    /// </summary>
    public class StorePlaceLevelForm : BaseForm, IBaseFormMethods
    {
        private readonly TextBox tbName;

        public StorePlaceLevelForm()
        {
            ClientSize = new Size(622, 80);
            tbName = new TextBox { Location = new Point(110, 12), Size = new Size(500, 21), MaxLength = 250 };
            Controls.Add(new Label { Text = "Наименование:", AutoSize = true, Location = new Point(10, 15) });
            Controls.Add(tbName);
        }

        public string DocumentType
        {
            get { return "Уровень места хранения"; }
        }

        public void Object2Control(IBusinessObject editObject)
        {
            tbName.Text = ((StorePlaceLevel)editObject).Name;
        }

        /// <summary>
        /// Trimming means "  Top " is saved as "Top"; the text box itself keeps whatever was typed.
        /// </summary>
        public void Control2Object(IBusinessObject editObject)
        {
            ((StorePlaceLevel)editObject).Name = tbName.Text.Trim();
        }

        public void SetControlsState(bool canModify)
        {
            tbName.ReadOnly = !canModify;
        }

        public bool ValidateObject(IBusinessObject editObject)
        {
            // The cast requires _controller, which is not declared in this class, to be a
            // StorePlaceLevelController.
            return ((StorePlaceLevelController)_controller).ValidateObject(editObject);
        }
    }
}

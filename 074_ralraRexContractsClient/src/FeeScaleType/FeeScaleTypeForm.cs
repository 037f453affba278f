/*
 * Edit form for a fee scale type, implementing IBaseFormMethods for BaseForm. Object2Control fills
 * the name and description boxes, and Control2Object writes them back with the name trimmed.
 * SetControlsState enables or disables both fields together, and ValidateObject rejects a type
 * without a name.
 */
using System.Windows.Forms;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.Contracts.BusinessObjects;

namespace ralraRex.Contracts.Client.FeeScaleType
{
    /// <summary>
    /// Форма редактирования типа шкалы наценок: наименование и описание.
    /// </summary>
    public class FeeScaleTypeForm : BaseForm, IBaseFormMethods
    {
        private readonly TableLayoutPanel layout;
        private readonly TextBox tbName;
        private readonly TextBox tbDescription;

        public FeeScaleTypeForm()
        {
            // Typing stops at 255 characters.
            tbName = new TextBox { MaxLength = 255 };
            tbDescription = new TextBox { Multiline = true, Height = 60 };

            layout = new TableLayoutPanel { Dock = DockStyle.Top, ColumnCount = 2, AutoSize = true, Padding = new Padding(6) };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            layout.Controls.Add(new Label { Text = "Наименование:", AutoSize = true, Anchor = AnchorStyles.Left });
            tbName.Dock = DockStyle.Fill;
            layout.Controls.Add(tbName);
            layout.Controls.Add(new Label { Text = "Описание:", AutoSize = true, Anchor = AnchorStyles.Left });
            tbDescription.Dock = DockStyle.Fill;
            layout.Controls.Add(tbDescription);

            Text = DocumentType;
            ClientSize = new System.Drawing.Size(440, 160);
            Controls.Add(layout);
            // Brings the inherited pBottom to the front of the z-order, so it is docked after the
            // field panel.
            Controls.SetChildIndex(pBottom, 0);
        }

        #region IBaseFormMethods Members

        public string DocumentType
        {
            get { return "Тип шкалы наценок"; }
        }

        public void Object2Control(IBusinessObject editObject)
        {
            var obj = (FEE_SCALE_TYPE)editObject;
            tbName.Text = obj.NAME;
            tbDescription.Text = obj.DESCRIPTION;
        }

        public void Control2Object(IBusinessObject editObject)
        {
            var obj = (FEE_SCALE_TYPE)editObject;
            // The name is trimmed, but the description is kept as typed, including line breaks and
            // spaces.
            obj.NAME = tbName.Text.Trim();
            obj.DESCRIPTION = tbDescription.Text;
        }

        public void SetControlsState(bool canModify)
        {
            layout.Enabled = canModify;
        }

        public bool ValidateObject(IBusinessObject editObject)
        {
            // Checks the object, not the text box. Once Control2Object has trimmed NAME, a name
            // made only of spaces is empty here and is refused, just as null is.
            if (!string.IsNullOrEmpty(((FEE_SCALE_TYPE)editObject).NAME))
                return true;

            MessageBox.Show(this, "Не указано наименование.", DocumentType, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            return false;
        }

        #endregion
    }
}

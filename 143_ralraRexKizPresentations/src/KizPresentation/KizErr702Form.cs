/*
 * Edits a KIZ_ERR_702 template in a modal dialog. ObjectToControl keeps the entity and shows its
 * TEMPLATE text and IS_FULL_FIT flag. ControlToObject writes both back into that same entity and
 * returns it, so ObjectToControl must be called first. OK is refused while the template is blank,
 * and Cancel closes through the button's DialogResult.
 */
using System;
using System.Windows.Forms;

namespace ralraRex.Kiz.Presentations.KizPresentation
{
    /// <summary>
    /// Шаблон ошибки 702 схемы: текст шаблона и признак полного совпадения.
    /// </summary>
    public class KizErr702Form : Form
    {
        /// <summary>
        /// Not readonly: replaced on each ObjectToControl call.
        /// </summary>
        private KIZ_ERR_702 _entity;
        private readonly TextBox _tbTemplate;
        private readonly CheckBox _cbFullFit;

        public KizErr702Form()
        {
            var lblTemplate = new Label { Text = "Шаблон", Left = 12, Top = 15, Width = 80 };
            _tbTemplate = new TextBox { Name = "tbTemplate", Left = 96, Top = 12, Width = 380, Height = 60, Multiline = true };
            _cbFullFit = new CheckBox { Name = "cbFullFit", Text = "Полное совпадение", Left = 96, Top = 80, Width = 200 };
            var btnOk = new Button { Text = "OK", Left = 296, Top = 112, Width = 85 };
            var btnCancel = new Button { Text = "Отмена", Left = 391, Top = 112, Width = 85, DialogResult = DialogResult.Cancel };
            btnOk.Click += BtnOkClick;

            Controls.AddRange(new Control[] { lblTemplate, _tbTemplate, _cbFullFit, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(490, 148);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "KizErr702Form";
            StartPosition = FormStartPosition.CenterParent;
        }

        public void ObjectToControl(KIZ_ERR_702 entity)
        {
            _entity = entity;
            _tbTemplate.Text = entity.TEMPLATE;
            _cbFullFit.Checked = entity.IS_FULL_FIT;
        }

        public KIZ_ERR_702 ControlToObject()
        {
            // Writes into the stored instance, so the caller's object changes even if the return
            // value is ignored.
            _entity.TEMPLATE = _tbTemplate.Text;
            _entity.IS_FULL_FIT = _cbFullFit.Checked;
            return _entity;
        }

        private void BtnOkClick(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(_tbTemplate.Text))
            {
                MessageBox.Show(this, "Не указан шаблон", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Setting DialogResult on a modal form closes it, so no explicit Close is needed.
            DialogResult = DialogResult.OK;
        }
    }
}

/*
 * Edits a DrugStoreServiceSettings object in a form that stacks labelled editors from the top and
 * fills the remaining height with a multi-select list of stores. Object2Control copies the
 * settings into the editors, and the password box is always left empty. Control2Object writes the
 * values back. It replaces the stored hash only when a new password was typed, and it replaces the
 * whole store list with the selected items. Hashing and validation go through the
 * DrugStoreServiceSettingsController held in _controller, so the form must be attached to that
 * controller type.
 */
using System.Drawing;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.DragStoreOrder.Server;
using ralraRex.MetaData.Client;

namespace ralraRex.DragStoreOrder.Client
{
    /// <summary>
    /// Настройки сервиса заказов аптеки: адрес, логин, пароль (хранится хэш), срок заказа и склады.
    /// </summary>
    public class DrugStoreServiceSettingsForm : BaseForm, IBaseFormMethods
    {
        private readonly TextBox txtUrl = new TextBox();
        private readonly TextBox txtLogin = new TextBox();
        /// <summary>
        /// Holds only a newly typed password; it is never filled from the stored settings.
        /// </summary>
        private readonly TextBox txtPassword = new TextBox { UseSystemPasswordChar = true };
        /// <summary>
        /// The range is 0 to 10000 hours, and Control2Object truncates the decimal value to int.
        /// </summary>
        private readonly NumericUpDown numExpireHours = new NumericUpDown { Minimum = 0, Maximum = 10000 };
        private readonly UCPluginMultiSelect ucStores = new UCPluginMultiSelect();

        public DrugStoreServiceSettingsForm()
        {
            SuspendLayout();
            Text = "Настройки сервиса заказов";
            DisableNextPrevButtons();

            // This is the running top offset: each AddRow places its row at y and then adds 26, so
            // the rows land at 10, 36, 62 and 88 and the store list starts at 114.
            int y = 10;
            AddRow("URL сервиса:", txtUrl, ref y);
            AddRow("Логин:", txtLogin, ref y);
            AddRow("Новый пароль:", txtPassword, ref y);
            AddRow("Срок заказа, часов:", numExpireHours, ref y);

            ucStores.Caption = "Склады";
            ucStores.Location = new Point(10, y);
            // Stretches the store list down to 5 pixels above the bottom panel pBottom and keeps
            // it stretched on resize through the anchors.
            ucStores.Size = new Size(600, pBottom.Top - y - 5);
            ucStores.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            Controls.Add(ucStores);
            ResumeLayout(false);
        }

        private void AddRow(string caption, Control editor, ref int y)
        {
            Controls.Add(new Label { Text = caption, Location = new Point(10, y + 3), Size = new Size(150, 18) });
            editor.Location = new Point(165, y);
            editor.Size = new Size(445, 20);
            editor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            Controls.Add(editor);
            y += 26;
        }

        #region IBaseFormMethods Members

        public string DocumentType
        {
            get { return "Настройки сервиса заказов"; }
        }

        public void Object2Control(IBusinessObject editObject)
        {
            var settings = (DrugStoreServiceSettings)editObject;
            txtUrl.Text = settings.Url;
            txtLogin.Text = settings.Login;
            txtPassword.Text = string.Empty;
            numExpireHours.Value = settings.ExpireHours;
            // Sets the STORE plugin before clearing and refilling the list with the saved stores.
            ucStores.SetPluginControl("STORE");
            ucStores.Clear();
            foreach (DataRowItem store in settings.Stores)
                ucStores.AddRowItem(store);
        }

        public void Control2Object(IBusinessObject editObject)
        {
            var settings = (DrugStoreServiceSettings)editObject;
            settings.Url = txtUrl.Text.Trim();
            settings.Login = txtLogin.Text.Trim();
            // Пустое поле пароля оставляет сохранённый хэш.
            if (txtPassword.Text.Length > 0)
                settings.PassHash = ((DrugStoreServiceSettingsController)_controller).GetPasswordHash(txtPassword.Text);
            settings.ExpireHours = (int)numExpireHours.Value;
            // Clear followed by AddRange replaces the stored list wholesale, so stores deselected
            // in the form disappear from the settings.
            settings.Stores.Clear();
            settings.Stores.AddRange(ucStores.Items);
        }

        public void SetControlsState(bool canModify)
        {
            foreach (Control control in Controls)
            {
                // Labels and pBottom keep their state; every other control follows canModify.
                if (control != pBottom && !(control is Label))
                    control.Enabled = canModify;
            }
        }

        public bool ValidateObject(IBusinessObject editObject)
        {
            return ((DrugStoreServiceSettingsController)_controller).ValidateObject(editObject);
        }

        #endregion
    }
}

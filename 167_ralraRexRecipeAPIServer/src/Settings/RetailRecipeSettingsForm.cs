/*
 * Edits the recipe service settings in a form that runs inside the base form's edit cycle.
 * Object2Control fills the editors from the object and Control2Object writes them back.
 * SetControlsState switches editing on or off, and ValidateObject hands the check to the form's
 * controller. The controls are placed by hand in one column, and each helper call advances a
 * shared vertical position.
 */
using System.Drawing;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Core;

namespace ralraRex.RecipeAPI.Server.Settings
{
    /// <summary>
    /// Настройки сервиса РЕЦЕПТЫ: адрес внешнего API и ид клиента, учётные данные, токен, таймаут
    /// подключения и работа через шлюз.
    /// </summary>
    public class RetailRecipeSettingsForm : BaseForm, IBaseFormMethods
    {
        private readonly TextBox txtUrl = new TextBox();
        private readonly TextBox txtClientId = new TextBox();
        private readonly TextBox txtLogin = new TextBox();
        private readonly TextBox txtPassword = new TextBox { UseSystemPasswordChar = true };
        private readonly TextBox txtToken = new TextBox();
        private readonly TextBox txtTimeout = new TextBox();
        private readonly CheckBox chkUseExternalAPI = new CheckBox();
        private readonly CheckBox chkUseGateway = new CheckBox();
        private readonly TextBox txtUrlGateway = new TextBox();

        public RetailRecipeSettingsForm()
        {
            SuspendLayout();
            Text = DocumentType;
            ClientSize = new Size(622, 300);

            // y is the running top edge. The rows sit at 10, 36, 62, 88, 114 and 140, the check
            // boxes at 166 and 188, and the gateway row at 210, all within the 300 pixel height.
            int y = 10;
            AddRow("URL внешнего API:", txtUrl, ref y);
            AddRow("Ид клиента:", txtClientId, ref y);
            AddRow("Логин:", txtLogin, ref y);
            AddRow("Пароль:", txtPassword, ref y);
            AddRow("Токен:", txtToken, ref y);
            AddRow("Таймаут подключения:", txtTimeout, ref y);
            AddCheck(chkUseExternalAPI, "Использовать внешнее API", ref y);
            AddCheck(chkUseGateway, "Использовать шлюз", ref y);
            AddRow("URL шлюза:", txtUrlGateway, ref y);
            DisableNextPrevButtons();
            ResumeLayout(false);
        }

        /// <summary>
        /// Puts the caption in a 150 pixel column and the editor at x 165. The editor is anchored
        /// left and right so it stretches with the form.
        /// </summary>
        private void AddRow(string caption, Control editor, ref int y)
        {
            Controls.Add(new Label { Text = caption, Location = new Point(10, y + 3), Size = new Size(150, 18) });
            editor.Location = new Point(165, y);
            editor.Size = new Size(445, 20);
            editor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            Controls.Add(editor);
            y += 26;
        }

        /// <summary>
        /// A check box carries its caption in its own text, so it skips the label column and takes
        /// a shorter 22 pixel step.
        /// </summary>
        private void AddCheck(CheckBox check, string caption, ref int y)
        {
            check.Text = caption;
            check.Location = new Point(165, y);
            check.Size = new Size(445, 20);
            Controls.Add(check);
            y += 22;
        }

        #region IBaseFormMethods Members

        public string DocumentType
        {
            get { return "Настройки сервиса РЕЦЕПТЫ"; }
        }

        public void Object2Control(IBusinessObject editObject)
        {
            var settings = (RetailRecipeSettings)editObject;
            txtUrl.Text = settings.Url;
            txtClientId.Text = settings.ClientId;
            txtLogin.Text = settings.Login;
            txtPassword.Text = settings.Password;
            txtToken.Text = settings.Token;
            // The timeout stays text in both directions and is never parsed here.
            txtTimeout.Text = settings.Timeout;
            chkUseExternalAPI.Checked = settings.UseExternalAPI;
            chkUseGateway.Checked = settings.UseGateway;
            txtUrlGateway.Text = settings.UrlGateway;
        }

        public void Control2Object(IBusinessObject editObject)
        {
            var settings = (RetailRecipeSettings)editObject;
            settings.Url = txtUrl.Text.Trim();
            settings.ClientId = txtClientId.Text.Trim();
            settings.Login = txtLogin.Text.Trim();
            // The password is the only text written back untrimmed, so leading or trailing spaces
            // stay part of it.
            settings.Password = txtPassword.Text;
            settings.Token = txtToken.Text.Trim();
            settings.Timeout = txtTimeout.Text.Trim();
            // The flags are read from the boolean properties but written as the strings "1" or "0"
            // into the underscore-prefixed members.
            settings._UseExternalAPI = chkUseExternalAPI.Checked ? "1" : "0";
            settings._UseGateway = chkUseGateway.Checked ? "1" : "0";
            settings.UrlGateway = txtUrlGateway.Text.Trim();
        }

        public void SetControlsState(bool canModify)
        {
            foreach (Control control in Controls)
            {
                // pBottom is left as it is, and labels stay enabled so the captions never grey
                // out.
                if (control != pBottom && !(control is Label))
                    control.Enabled = canModify;
            }
        }

        public bool ValidateObject(IBusinessObject editObject)
        {
            // _controller must be a RetailRecipeSettingsObjectController, or this cast throws.
            return ((RetailRecipeSettingsObjectController)_controller).ValidateObject(editObject);
        }

        #endregion
    }
}

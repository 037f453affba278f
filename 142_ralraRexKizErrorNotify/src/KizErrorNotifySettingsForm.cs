/*
 * Edits one error-code notification in a dialog. Object2Control keeps the given KIZ_ERR_NOTIFY,
 * fills the name and text boxes, loads all codes from the KIZ_ERR_CODE table into the drop-down
 * and lists every security role, checking those already linked. On Save a blank name is refused;
 * otherwise Control2Object copies the controls back into the same object and KIZ_ERR_NOTIFY_BL
 * saves it before the form closes with OK. Object2Control must run before the form is shown, since
 * Control2Object and the save both use the object it stores.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ralraRex.Kiz.ErrorNotify.BusinessObject;
using ralraRex.Kiz.ErrorNotify.Server;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Server;

namespace ralraRex.Kiz.ErrorNotify
{
    /// <summary>
    /// Настройка оповещения об ошибке КИЗ: наименование, код ошибки, текст оповещения и роли
    /// пользователей, которые его получают. По "Сохранить" оповещение записывается в базу.
    /// </summary>
    public class KizErrorNotifySettingsForm : Form
    {
        /// <summary>
        /// Set only by Object2Control; Control2Object writes into this same instance.
        /// </summary>
        private KIZ_ERR_NOTIFY obj;
        private TextBox tbName;
        private ComboBox cbErrCode;
        private TextBox tbErrText;
        private CheckedListBox clbRoles;
        private Button btnSave;
        private Button btnCancel;

        /// <summary>
        /// Форма действий таблицы оповещений: таблица и текущая строка (при добавлении может быть
        /// null); редактируется объект, переданный в Object2Control.
        /// </summary>
        public KizErrorNotifySettingsForm(DataTable dataSource, DataRow row)
        {
            InitializeComponent();
        }

        public void Object2Control(KIZ_ERR_NOTIFY kizErrNotify)
        {
            obj = kizErrNotify;
            tbName.Text = obj.NAME;
            tbErrText.Text = obj.ERR_TEXT;

            List<KIZ_ERR_CODE> codes = LoadErrCodes();
            cbErrCode.DisplayMember = "CODE_AND_DESCRIPTION";
            cbErrCode.DataSource = codes;
            // Matches by global code id; when no code matches, FirstOrDefault gives null and
            // nothing is selected.
            cbErrCode.SelectedItem = codes.FirstOrDefault(c => c.ID_KIZ_ERR_CODE_GLOBAL == obj.ID_KIZ_ERR_CODE_GLOBAL);

            clbRoles.Items.Clear();
            foreach (Role role in SecurityContextEx.Context.SecurityProvider.RoleList())
            {
                // The role's Guid is turned into text and compared with Id_role ignoring case, so
                // a difference in letter case alone does not leave a linked role unchecked.
                bool check = obj.ROLES.Any(r => r.ID_ROLE.ToString().Equals(role.Id_role, StringComparison.OrdinalIgnoreCase));
                clbRoles.Items.Add(role, check);
            }
        }

        public void Control2Object()
        {
            obj.NAME = tbName.Text;
            obj.ERR_TEXT = tbErrText.Text;

            KIZ_ERR_CODE code = cbErrCode.SelectedItem as KIZ_ERR_CODE;
            // With no code selected, the link is cleared to Guid.Empty and the copied code and
            // description to null.
            obj.ID_KIZ_ERR_CODE_GLOBAL = code != null ? code.ID_KIZ_ERR_CODE_GLOBAL : Guid.Empty;
            obj.ERR_CODE = code != null ? code.CODE : null;
            obj.ERR_DESCRIPTION = code != null ? code.DESCRIPTION : null;

            // The role links are rebuilt from the checked items and replace the old list, so
            // unchecked roles drop out; each new link carries the notification's global id.
            obj.ROLES = clbRoles.CheckedItems.Cast<Role>()
                .Select(r => new KIZ_ERR_NOTIFY_2_USER_ROLE
                {
                    ID_ROLE = MetaData.Core.Utils.GetGuid(r.Id_role),
                    ID_KIZ_ERR_NOTIFY_GLOBAL = obj.ID_KIZ_ERR_NOTIFY_GLOBAL,
                    NAME = r.Name
                })
                .ToList();
        }

        private static List<KIZ_ERR_CODE> LoadErrCodes()
        {
            DataSet ds = new DataService_BL().Execute("SELECT ID_KIZ_ERR_CODE, ID_KIZ_ERR_CODE_GLOBAL, CODE, DESCRIPTION FROM KIZ_ERR_CODE ORDER BY CODE");
            // If the query returns no table, null is passed on to GetList.
            return new SqlLoaderEx<KIZ_ERR_CODE>().GetList(ds.Tables.Count > 0 ? ds.Tables[0] : null);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(tbName.Text))
            {
                MessageBox.Show(this, "Не указано наименование оповещения", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Runs only after the name check, so a refused save leaves the object unchanged.
            Control2Object();
            new KIZ_ERR_NOTIFY_BL().Save(obj);
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            Label lblName = new Label();
            Label lblErrCode = new Label();
            Label lblErrText = new Label();
            Label lblRoles = new Label();
            this.tbName = new TextBox();
            this.cbErrCode = new ComboBox();
            this.tbErrText = new TextBox();
            this.clbRoles = new CheckedListBox();
            this.btnSave = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // labels
            // 
            lblName.Location = new System.Drawing.Point(12, 15);
            lblName.Size = new System.Drawing.Size(110, 20);
            lblName.Text = "Наименование";
            lblErrCode.Location = new System.Drawing.Point(12, 44);
            lblErrCode.Size = new System.Drawing.Size(110, 20);
            lblErrCode.Text = "Код ошибки";
            lblErrText.Location = new System.Drawing.Point(12, 73);
            lblErrText.Size = new System.Drawing.Size(110, 20);
            lblErrText.Text = "Текст оповещения";
            lblRoles.Location = new System.Drawing.Point(12, 160);
            lblRoles.Size = new System.Drawing.Size(110, 20);
            lblRoles.Text = "Роли";
            // 
            // tbName
            // 
            this.tbName.Location = new System.Drawing.Point(128, 12);
            this.tbName.Size = new System.Drawing.Size(300, 20);
            this.tbName.Name = "tbName";
            // 
            // cbErrCode
            // 
            this.cbErrCode.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbErrCode.Location = new System.Drawing.Point(128, 41);
            this.cbErrCode.Size = new System.Drawing.Size(300, 21);
            this.cbErrCode.Name = "cbErrCode";
            // 
            // tbErrText
            // 
            this.tbErrText.Location = new System.Drawing.Point(128, 70);
            this.tbErrText.Multiline = true;
            this.tbErrText.Size = new System.Drawing.Size(300, 80);
            this.tbErrText.Name = "tbErrText";
            // 
            // clbRoles
            // 
            this.clbRoles.CheckOnClick = true;
            this.clbRoles.Location = new System.Drawing.Point(128, 160);
            this.clbRoles.Size = new System.Drawing.Size(300, 120);
            this.clbRoles.Name = "clbRoles";
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(222, 292);
            this.btnSave.Size = new System.Drawing.Size(100, 25);
            this.btnSave.Name = "btnSave";
            this.btnSave.Text = "Сохранить";
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(328, 292);
            this.btnCancel.Size = new System.Drawing.Size(100, 25);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Text = "Отмена";
            // 
            // KizErrorNotifySettingsForm
            // 
            this.AcceptButton = this.btnSave;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(440, 329);
            this.Controls.Add(lblName);
            this.Controls.Add(lblErrCode);
            this.Controls.Add(lblErrText);
            this.Controls.Add(lblRoles);
            this.Controls.Add(this.tbName);
            this.Controls.Add(this.cbErrCode);
            this.Controls.Add(this.tbErrText);
            this.Controls.Add(this.clbRoles);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "KizErrorNotifySettingsForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Оповещение об ошибке КИЗ";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

using System;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.BackupAgent
{
    /// <summary>
    /// Данные авторизации на экземпляре SQL Server: проверка Windows или логин и пароль SQL Server.
    /// OK закрывает окно только после удачного подключения к экземпляру.
    /// </summary>
    public class SqlServerAuthorizeForm : Form
    {
        private readonly IBackupAgentSettings _settings;
        private readonly SqlServerInstance _instance;

        private RadioButton rbWindows;
        private RadioButton rbSqlServer;
        private Label label1;
        private TextBox tbUser;
        private Label label2;
        private TextBox tbPassword;
        private Button bOk;
        private Button bCancel;

        public SqlServerAuthorizeForm(IBackupAgentSettings settings, SqlServerInstance instance)
        {
            _settings = settings;
            _instance = instance;
            InitializeComponent();
            Text = string.Format("Авторизация: {0}", instance.Description);
            SqlServerSecurity security;
            if (settings.GetSqlServerSecurity(instance, out security) && !SqlServerSecurity.IsEmpty(security))
            {
                rbSqlServer.Checked = !security.IntegratedSecurity;
                tbUser.Text = security.UserId;
                tbPassword.Text = security.Password;
            }
            rbWindows.Checked = !rbSqlServer.Checked;
            rb_CheckedChanged(this, EventArgs.Empty);
        }

        public SqlServerSecurity Security
        {
            get
            {
                return rbWindows.Checked
                    ? new SqlServerSecurity(true, string.Empty, string.Empty)
                    : new SqlServerSecurity(false, tbUser.Text, tbPassword.Text);
            }
        }

        private void rb_CheckedChanged(object sender, EventArgs e)
        {
            tbUser.Enabled = tbPassword.Enabled = rbSqlServer.Checked;
        }

        private void bOk_Click(object sender, EventArgs e)
        {
            try
            {
                _settings.Test(_instance, Security);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, string.Format("Невозможно соединиться с [{0}]:\r\n{1}", _instance.Description, ex.Message),
                    Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.rbWindows = new RadioButton();
            this.rbSqlServer = new RadioButton();
            this.label1 = new Label();
            this.tbUser = new TextBox();
            this.label2 = new Label();
            this.tbPassword = new TextBox();
            this.bOk = new Button();
            this.bCancel = new Button();
            this.SuspendLayout();
            this.rbWindows.AutoSize = true;
            this.rbWindows.Location = new Point(12, 12);
            this.rbWindows.Text = "Проверка подлинности Windows";
            this.rbWindows.CheckedChanged += new EventHandler(this.rb_CheckedChanged);
            this.rbSqlServer.AutoSize = true;
            this.rbSqlServer.Location = new Point(12, 36);
            this.rbSqlServer.Text = "Проверка подлинности SQL Server";
            this.rbSqlServer.CheckedChanged += new EventHandler(this.rb_CheckedChanged);
            this.label1.AutoSize = true;
            this.label1.Location = new Point(30, 65);
            this.label1.Text = "Логин:";
            this.tbUser.Location = new Point(100, 62);
            this.tbUser.Size = new Size(200, 20);
            this.label2.AutoSize = true;
            this.label2.Location = new Point(30, 91);
            this.label2.Text = "Пароль:";
            this.tbPassword.Location = new Point(100, 88);
            this.tbPassword.Size = new Size(200, 20);
            this.tbPassword.UseSystemPasswordChar = true;
            this.bOk.Location = new Point(144, 120);
            this.bOk.Size = new Size(75, 23);
            this.bOk.Text = "OK";
            this.bOk.Click += new EventHandler(this.bOk_Click);
            this.bCancel.DialogResult = DialogResult.Cancel;
            this.bCancel.Location = new Point(225, 120);
            this.bCancel.Size = new Size(75, 23);
            this.bCancel.Text = "Отмена";
            this.AcceptButton = this.bOk;
            this.CancelButton = this.bCancel;
            this.ClientSize = new Size(312, 155);
            this.Controls.AddRange(new Control[] { this.rbWindows, this.rbSqlServer, this.label1, this.tbUser, this.label2, this.tbPassword, this.bOk, this.bCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SqlServerAuthorizeForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

using System;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.BackupAgent
{
    /// <summary>
    /// Ввод имени экземпляра SQL Server этого компьютера, которого нет в найденных.
    /// </summary>
    public class SqlServerNewInstanceForm : Form
    {
        private Label label1;
        private TextBox tbName;
        private Button bOk;
        private Button bCancel;

        public SqlServerNewInstanceForm()
        {
            InitializeComponent();
            tbName_TextChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Введённый экземпляр ("MSSQLSERVER" или "." - экземпляр по умолчанию).
        /// </summary>
        public SqlServerInstance SqlServerInstance
        {
            get { return new SqlServerInstance(tbName.Text.Trim()); }
        }

        private void tbName_TextChanged(object sender, EventArgs e)
        {
            bOk.Enabled = tbName.Text.Trim().Length > 0;
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.tbName = new TextBox();
            this.bOk = new Button();
            this.bCancel = new Button();
            this.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 15);
            this.label1.Text = "Имя экземпляра:";
            this.tbName.Location = new Point(120, 12);
            this.tbName.Size = new Size(200, 20);
            this.tbName.TabIndex = 0;
            this.tbName.TextChanged += new EventHandler(this.tbName_TextChanged);
            this.bOk.DialogResult = DialogResult.OK;
            this.bOk.Location = new Point(164, 44);
            this.bOk.Size = new Size(75, 23);
            this.bOk.TabIndex = 1;
            this.bOk.Text = "OK";
            this.bCancel.DialogResult = DialogResult.Cancel;
            this.bCancel.Location = new Point(245, 44);
            this.bCancel.Size = new Size(75, 23);
            this.bCancel.TabIndex = 2;
            this.bCancel.Text = "Отмена";
            this.AcceptButton = this.bOk;
            this.CancelButton = this.bCancel;
            this.ClientSize = new Size(332, 79);
            this.Controls.AddRange(new Control[] { this.label1, this.tbName, this.bOk, this.bCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SqlServerNewInstanceForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Новый экземпляр SQL Server";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

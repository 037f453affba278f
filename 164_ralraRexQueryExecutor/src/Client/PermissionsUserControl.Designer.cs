namespace ralraRex.QueryExecutor.Client
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class PermissionsUserControl<TRole, TPermissions> where TRole : class, BusinessObject.IRole
    {
        /// <summary>
        /// Требуется переменная конструктора.
        /// </summary>
        private IContainer components = null;
        private DoubleBufferedListView listView;

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором компонентов

        /// <summary>
        /// Обязательный метод для поддержки конструктора - не изменяйте
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.listView = new DoubleBufferedListView();
            this.SuspendLayout();
            // 
            // listView
            // 
            this.listView.BorderStyle = BorderStyle.None;
            this.listView.Dock = DockStyle.Fill;
            this.listView.FullRowSelect = true;
            this.listView.Location = new Point(0, 0);
            this.listView.Margin = new Padding(0);
            this.listView.MultiSelect = false;
            this.listView.Name = "listView";
            this.listView.ShowGroups = false;
            this.listView.Size = new Size(300, 200);
            this.listView.TabIndex = 0;
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = View.Details;
            // 
            // PermissionsUserControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.listView);
            this.Margin = new Padding(0);
            this.Name = "PermissionsUserControl";
            this.Size = new Size(300, 200);
            this.ResumeLayout(false);
        }

        #endregion
    }
}

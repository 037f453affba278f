using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
namespace ralraRex.Dictionary.Client.Controls
{
    partial class WorkingDay
    {
        /// <summary> 
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private GroupBox groupBox;
        private Button bAddBreak;
        private Button bDropBreak;
        private CheckEdit chkDay;
        private TimeEdit timeWorkFrom;
        private TimeEdit timeWorkTo;
        private TimeEdit timeBreakFrom;
        private TimeEdit timeBreakTo;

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
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorkingDay));
            this.groupBox = new System.Windows.Forms.GroupBox();
            this.chkDay = new DevExpress.XtraEditors.CheckEdit();
            this.bAddBreak = new System.Windows.Forms.Button();
            this.bDropBreak = new System.Windows.Forms.Button();
            this.timeWorkFrom = new DevExpress.XtraEditors.TimeEdit();
            this.timeWorkTo = new DevExpress.XtraEditors.TimeEdit();
            this.timeBreakFrom = new DevExpress.XtraEditors.TimeEdit();
            this.timeBreakTo = new DevExpress.XtraEditors.TimeEdit();
            this.groupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkDay.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeWorkFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeWorkTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeBreakFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeBreakTo.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox
            // 
            this.groupBox.Controls.Add(this.chkDay);
            this.groupBox.Controls.Add(this.bAddBreak);
            this.groupBox.Controls.Add(this.bDropBreak);
            this.groupBox.Controls.Add(this.timeWorkFrom);
            this.groupBox.Controls.Add(this.timeWorkTo);
            this.groupBox.Controls.Add(this.timeBreakFrom);
            this.groupBox.Controls.Add(this.timeBreakTo);
            this.groupBox.Location = new System.Drawing.Point(0, 0);
            this.groupBox.Name = "groupBox";
            this.groupBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.groupBox.Size = new System.Drawing.Size(95, 143);
            this.groupBox.TabIndex = 57;
            this.groupBox.TabStop = false;
            this.groupBox.Text = "Понедельник";
            this.groupBox.Paint += new System.Windows.Forms.PaintEventHandler(this.groupBox_Paint);
            // 
            // chkDay
            // 
            this.chkDay.EditValue = true;
            this.chkDay.Location = new System.Drawing.Point(1, -1);
            this.chkDay.Name = "chkDay";
            this.chkDay.Parent = this;
            this.chkDay.Properties.Caption = "";
            this.chkDay.Size = new System.Drawing.Size(16, 19);
            this.chkDay.TabIndex = 55;
            this.chkDay.TabStop = false;
            this.chkDay.CheckedChanged += new System.EventHandler(this.chkDay_CheckedChanged);
            // 
            // bAddBreak
            // 
            this.bAddBreak.FlatAppearance.BorderSize = 0;
            this.bAddBreak.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bAddBreak.Image = ((System.Drawing.Image)(resources.GetObject("bAddBreak.Image")));
            this.bAddBreak.Location = new System.Drawing.Point(37, 104);
            this.bAddBreak.Name = "bAddBreak";
            this.bAddBreak.Size = new System.Drawing.Size(17, 17);
            this.bAddBreak.TabIndex = 57;
            this.bAddBreak.TabStop = false;
            this.bAddBreak.UseVisualStyleBackColor = true;
            this.bAddBreak.Click += new System.EventHandler(this.bAddBreak_Click);
            // 
            // bDropBreak
            // 
            this.bDropBreak.FlatAppearance.BorderSize = 0;
            this.bDropBreak.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bDropBreak.Image = ((System.Drawing.Image)(resources.GetObject("bDropBreak.Image")));
            this.bDropBreak.Location = new System.Drawing.Point(57, 80);
            this.bDropBreak.Name = "bDropBreak";
            this.bDropBreak.Size = new System.Drawing.Size(17, 17);
            this.bDropBreak.TabIndex = 56;
            this.bDropBreak.TabStop = false;
            this.bDropBreak.UseVisualStyleBackColor = true;
            this.bDropBreak.Click += new System.EventHandler(this.bDropBreak_Click);
            // 
            // timeWorkFrom
            // 
            this.timeWorkFrom.EditValue = new System.DateTime(2017, 11, 9, 9, 0, 0, 0);
            this.timeWorkFrom.Location = new System.Drawing.Point(29, 21);
            this.timeWorkFrom.Name = "timeWorkFrom";
            this.timeWorkFrom.Properties.DisplayFormat.FormatString = "t";
            this.timeWorkFrom.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.timeWorkFrom.Properties.EditFormat.FormatString = "t";
            this.timeWorkFrom.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.timeWorkFrom.Properties.Mask.EditMask = "t";
            this.timeWorkFrom.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.timeWorkFrom.Size = new System.Drawing.Size(36, 20);
            this.timeWorkFrom.TabIndex = 2;
            this.timeWorkFrom.EditValueChanged += new System.EventHandler(this.timeWorkFrom_EditValueChanged);
            // 
            // timeWorkTo
            // 
            this.timeWorkTo.EditValue = new System.DateTime(2017, 11, 9, 18, 0, 0, 0);
            this.timeWorkTo.Location = new System.Drawing.Point(29, 46);
            this.timeWorkTo.Name = "timeWorkTo";
            this.timeWorkTo.Properties.DisplayFormat.FormatString = "t";
            this.timeWorkTo.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.timeWorkTo.Properties.EditFormat.FormatString = "t";
            this.timeWorkTo.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.timeWorkTo.Properties.Mask.EditMask = "t";
            this.timeWorkTo.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.timeWorkTo.Size = new System.Drawing.Size(36, 20);
            this.timeWorkTo.TabIndex = 3;
            this.timeWorkTo.EditValueChanged += new System.EventHandler(this.timeWorkTo_EditValueChanged);
            // 
            // timeBreakFrom
            // 
            this.timeBreakFrom.EditValue = new System.DateTime(2017, 11, 9, 13, 0, 0, 0);
            this.timeBreakFrom.Location = new System.Drawing.Point(29, 90);
            this.timeBreakFrom.Name = "timeBreakFrom";
            this.timeBreakFrom.Properties.DisplayFormat.FormatString = "t";
            this.timeBreakFrom.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.timeBreakFrom.Properties.EditFormat.FormatString = "t";
            this.timeBreakFrom.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.timeBreakFrom.Properties.Mask.EditMask = "t";
            this.timeBreakFrom.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.timeBreakFrom.Size = new System.Drawing.Size(36, 20);
            this.timeBreakFrom.TabIndex = 8;
            this.timeBreakFrom.EditValueChanged += new System.EventHandler(this.timeBreakFrom_EditValueChanged);
            // 
            // timeBreakTo
            // 
            this.timeBreakTo.EditValue = new System.DateTime(2017, 11, 9, 13, 30, 0, 0);
            this.timeBreakTo.Location = new System.Drawing.Point(29, 115);
            this.timeBreakTo.Name = "timeBreakTo";
            this.timeBreakTo.Properties.DisplayFormat.FormatString = "t";
            this.timeBreakTo.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.timeBreakTo.Properties.EditFormat.FormatString = "t";
            this.timeBreakTo.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.timeBreakTo.Properties.Mask.EditMask = "t";
            this.timeBreakTo.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.timeBreakTo.Size = new System.Drawing.Size(36, 20);
            this.timeBreakTo.TabIndex = 9;
            this.timeBreakTo.EditValueChanged += new System.EventHandler(this.timeBreakTo_EditValueChanged);
            // 
            // WorkingDay
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "WorkingDay";
            this.Size = new System.Drawing.Size(95, 143);
            this.groupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkDay.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeWorkFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeWorkTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeBreakFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeBreakTo.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}

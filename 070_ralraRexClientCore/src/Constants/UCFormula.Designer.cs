using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Client.Core.Constants
{
    partial class UCFormula
    {
        /// <summary> 
        /// Требуется переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.flpMembers = new System.Windows.Forms.FlowLayoutPanel();
            this.tbFormula = new System.Windows.Forms.TextBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.flpMembers);
            this.groupBox1.Controls.Add(this.tbFormula);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(161, 103);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            // 
            // flpMembers
            // 
            this.flpMembers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flpMembers.Location = new System.Drawing.Point(3, 36);
            this.flpMembers.Name = "flpMembers";
            this.flpMembers.Size = new System.Drawing.Size(155, 64);
            this.flpMembers.TabIndex = 1;
            // 
            // tbFormula
            // 
            this.tbFormula.Dock = System.Windows.Forms.DockStyle.Top;
            this.tbFormula.Location = new System.Drawing.Point(3, 16);
            this.tbFormula.Name = "tbFormula";
            this.tbFormula.Size = new System.Drawing.Size(155, 20);
            this.tbFormula.TabIndex = 0;
            // 
            // UCFormula
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "UCFormula";
            this.Size = new System.Drawing.Size(161, 103);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.FlowLayoutPanel flpMembers;
        private System.Windows.Forms.TextBox tbFormula;
    }
}

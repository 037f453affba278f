/*
 * Modal-style dialog that offers two radio buttons and, when OK is clicked, stores the chosen
 * button's Tag in CodeType and closes, so callers read CodeType after the form closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.ExportDlo
{
    public class ChoiceCodeType : Form
    {
        /// <summary>
        /// Keeps its prior value, null unless set by a caller, when the form is closed without OK.
        /// </summary>
        private string codeType;

        private IContainer components;
        private GroupBox groupBox1;
        private RadioButton rbRL;
        private RadioButton rbL;
        private Button bOk;

        public string CodeType
        {
            get { return codeType; }
            set { codeType = value; }
        }


        public ChoiceCodeType()
        {
            InitializeComponent();
        }

        private void bOk_Click(object sender, EventArgs e)
        {
            // Yields "L" only when rbL is checked; otherwise, even with neither button checked, it
            // takes rbRL's "RL".
            CodeType = rbL.Checked ? (string)rbL.Tag : (string)rbRL.Tag;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.groupBox1 = new GroupBox();
            this.rbRL = new RadioButton();
            this.rbL = new RadioButton();
            this.bOk = new Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbRL);
            this.groupBox1.Controls.Add(this.rbL);
            this.groupBox1.Location = new Point(4, 5);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(187, 75);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Типы кодов товара";
            // 
            // rbRL
            // 
            this.rbRL.AutoSize = true;
            this.rbRL.Location = new Point(8, 39);
            this.rbRL.Name = "rbRL";
            this.rbRL.Size = new Size(79, 17);
            this.rbRL.TabIndex = 1;
            this.rbRL.TabStop = true;
            this.rbRL.Tag = "RL";
            this.rbRL.Text = "РегЛьгота";
            this.rbRL.UseVisualStyleBackColor = true;
            // 
            // rbL
            // 
            this.rbL.AutoSize = true;
            this.rbL.Location = new Point(8, 16);
            this.rbL.Name = "rbL";
            this.rbL.Size = new Size(61, 17);
            this.rbL.TabIndex = 0;
            this.rbL.TabStop = true;
            this.rbL.Tag = "L";
            this.rbL.Text = "Льгота";
            this.rbL.UseVisualStyleBackColor = true;
            // 
            // bOk
            // 
            this.bOk.Location = new Point(104, 87);
            this.bOk.Name = "bOk";
            this.bOk.Size = new Size(75, 23);
            this.bOk.TabIndex = 1;
            this.bOk.Text = "ОК";
            this.bOk.UseVisualStyleBackColor = true;
            this.bOk.Click += new EventHandler(this.bOk_Click);
            // 
            // ChoiceCodeType
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(193, 121);
            this.Controls.Add(this.bOk);
            this.Controls.Add(this.groupBox1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChoiceCodeType";
            this.ShowIcon = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Выбор типа кодов товара:";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

    }
}

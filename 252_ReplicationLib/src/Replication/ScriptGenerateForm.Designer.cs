namespace Replication
{
    partial class ScriptGenerateForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonGenerateStartRepl = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonApplay = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.buttonGenerateGeneralRepl = new System.Windows.Forms.Button();
            this.panelGeneral = new System.Windows.Forms.Panel();
            this.panelSnapshot = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.panelGeneral.SuspendLayout();
            this.panelSnapshot.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonGenerateStartRepl
            // 
            this.buttonGenerateStartRepl.Location = new System.Drawing.Point(50, 29);
            this.buttonGenerateStartRepl.Name = "buttonGenerateStartRepl";
            this.buttonGenerateStartRepl.Size = new System.Drawing.Size(124, 34);
            this.buttonGenerateStartRepl.TabIndex = 7;
            this.buttonGenerateStartRepl.Text = "Генерация";
            this.buttonGenerateStartRepl.UseVisualStyleBackColor = true;
            this.buttonGenerateStartRepl.Click += new System.EventHandler(this.buttonGenerateStartRepl_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Location = new System.Drawing.Point(411, 141);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(141, 24);
            this.buttonClose.TabIndex = 10;
            this.buttonClose.Text = "Закрыть";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonApplay
            // 
            this.buttonApplay.Location = new System.Drawing.Point(19, 141);
            this.buttonApplay.Name = "buttonApplay";
            this.buttonApplay.Size = new System.Drawing.Size(231, 24);
            this.buttonApplay.TabIndex = 8;
            this.buttonApplay.Text = "Применить на БД (только 2_replication)";
            this.buttonApplay.UseVisualStyleBackColor = true;
            this.buttonApplay.Click += new System.EventHandler(this.buttonApplay_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(133, 26);
            this.label1.TabIndex = 11;
            this.label1.Text = "Для 1_replication_start.sql\r\n(репликация снимка)";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(235, 13);
            this.label2.TabIndex = 13;
            this.label2.Text = "2_replication.sql  и  ReplicationPreImportScript 0";
            // 
            // buttonGenerateGeneralRepl
            // 
            this.buttonGenerateGeneralRepl.Location = new System.Drawing.Point(74, 29);
            this.buttonGenerateGeneralRepl.Name = "buttonGenerateGeneralRepl";
            this.buttonGenerateGeneralRepl.Size = new System.Drawing.Size(114, 34);
            this.buttonGenerateGeneralRepl.TabIndex = 15;
            this.buttonGenerateGeneralRepl.Text = "Генерация";
            this.buttonGenerateGeneralRepl.UseVisualStyleBackColor = true;
            this.buttonGenerateGeneralRepl.Click += new System.EventHandler(this.buttonGenerateGeneralRepl_Click);
            // 
            // panelGeneral
            // 
            this.panelGeneral.Controls.Add(this.label2);
            this.panelGeneral.Controls.Add(this.buttonGenerateGeneralRepl);
            this.panelGeneral.Location = new System.Drawing.Point(303, 5);
            this.panelGeneral.Name = "panelGeneral";
            this.panelGeneral.Size = new System.Drawing.Size(249, 76);
            this.panelGeneral.TabIndex = 19;
            // 
            // panelSnapshot
            // 
            this.panelSnapshot.Controls.Add(this.label3);
            this.panelSnapshot.Controls.Add(this.buttonGenerateStartRepl);
            this.panelSnapshot.Location = new System.Drawing.Point(16, 5);
            this.panelSnapshot.Name = "panelSnapshot";
            this.panelSnapshot.Size = new System.Drawing.Size(243, 76);
            this.panelSnapshot.TabIndex = 20;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(-3, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(106, 13);
            this.label3.TabIndex = 13;
            this.label3.Text = "1_replication start.sql";
            // 
            // ScriptGenerateForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(564, 181);
            this.Controls.Add(this.panelSnapshot);
            this.Controls.Add(this.panelGeneral);
            this.Controls.Add(this.buttonApplay);
            this.Controls.Add(this.buttonClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "ScriptGenerateForm";
            this.Text = "Генерация скрипта для репликации";
            this.panelGeneral.ResumeLayout(false);
            this.panelGeneral.PerformLayout();
            this.panelSnapshot.ResumeLayout(false);
            this.panelSnapshot.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button buttonGenerateStartRepl;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonApplay;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button buttonGenerateGeneralRepl;
        private System.Windows.Forms.Panel panelGeneral;
        private System.Windows.Forms.Panel panelSnapshot;
        private System.Windows.Forms.Label label3;


    }
}

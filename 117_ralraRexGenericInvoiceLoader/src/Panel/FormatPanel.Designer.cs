namespace ralraRex.GenericInvoiceLoader.Panel
{
    partial class FormatPanel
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
            this.gbFormats = new System.Windows.Forms.GroupBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.bLoad = new System.Windows.Forms.Button();
            this.lFile = new System.Windows.Forms.Label();
            this.rbText = new System.Windows.Forms.RadioButton();
            this.rbXml = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.gbFormats.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbFormats
            // 
            this.gbFormats.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.gbFormats.Controls.Add(this.panel2);
            this.gbFormats.Controls.Add(this.lFile);
            this.gbFormats.Controls.Add(this.rbText);
            this.gbFormats.Controls.Add(this.rbXml);
            this.gbFormats.Location = new System.Drawing.Point(238, 72);
            this.gbFormats.Name = "gbFormats";
            this.gbFormats.Size = new System.Drawing.Size(500, 104);
            this.gbFormats.TabIndex = 0;
            this.gbFormats.TabStop = false;
            this.gbFormats.Text = "Форматы";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.bLoad);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(3, 60);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(494, 28);
            this.panel2.TabIndex = 3;
            // 
            // bLoad
            // 
            this.bLoad.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bLoad.Location = new System.Drawing.Point(416, 3);
            this.bLoad.Name = "bLoad";
            this.bLoad.Size = new System.Drawing.Size(75, 22);
            this.bLoad.TabIndex = 2;
            this.bLoad.Text = "Загрузить";
            this.bLoad.UseVisualStyleBackColor = true;
            this.bLoad.Click += new System.EventHandler(this.bLoad_Click);
            // 
            // lFile
            // 
            this.lFile.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lFile.Location = new System.Drawing.Point(3, 88);
            this.lFile.Name = "lFile";
            this.lFile.Size = new System.Drawing.Size(494, 13);
            this.lFile.TabIndex = 3;
            // 
            // rbText
            // 
            this.rbText.AutoSize = true;
            this.rbText.Location = new System.Drawing.Point(6, 19);
            this.rbText.Name = "rbText";
            this.rbText.Size = new System.Drawing.Size(81, 17);
            this.rbText.TabIndex = 1;
            this.rbText.Text = "Текстовый";
            this.rbText.UseVisualStyleBackColor = true;
            this.rbText.CheckedChanged += new System.EventHandler(this.FormatChanged);
            // 
            // rbXml
            // 
            this.rbXml.AutoSize = true;
            this.rbXml.Location = new System.Drawing.Point(6, 42);
            this.rbXml.Name = "rbXml";
            this.rbXml.Size = new System.Drawing.Size(42, 17);
            this.rbXml.TabIndex = 0;
            this.rbXml.Text = "Xml";
            this.rbXml.UseVisualStyleBackColor = true;
            this.rbXml.CheckedChanged += new System.EventHandler(this.FormatChanged);
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 261);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(976, 39);
            this.panel1.TabIndex = 3;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.gbFormats, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 13);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(976, 248);
            this.tableLayoutPanel1.TabIndex = 4;
            // 
            // FormatPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.panel1);
            this.HeaderText = "Выберите формат электронных накладных";
            this.Name = "FormatPanel";
            this.Size = new System.Drawing.Size(976, 300);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.Controls.SetChildIndex(this.tableLayoutPanel1, 0);
            this.gbFormats.ResumeLayout(false);
            this.gbFormats.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox gbFormats;
        private System.Windows.Forms.RadioButton rbXml;
        private System.Windows.Forms.RadioButton rbText;
        private System.Windows.Forms.Button bLoad;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lFile;
    }
}

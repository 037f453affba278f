namespace ExtRefSystemExport.Client
{
    partial class EditBindsForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditBindsForm));
            this.panel1 = new System.Windows.Forms.Panel();
            this.bSave = new System.Windows.Forms.Button();
            this.bClose = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.bAutoBind = new System.Windows.Forms.Button();
            this.chkRemain = new System.Windows.Forms.CheckBox();
            this.chkUnbinded = new System.Windows.Forms.CheckBox();
            this.bFindDicts = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.tbDicts = new System.Windows.Forms.TextBox();
            this.tecDictionary = new ralraRex.MetaData.Core.MetaGe.TableEditorControl();
            this.tecCodes = new ralraRex.MetaData.Core.MetaGe.TableEditorControl();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.tsbDelCode = new System.Windows.Forms.ToolStripButton();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.tecImports = new ralraRex.MetaData.Core.MetaGe.TableEditorControl();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsbBind = new System.Windows.Forms.ToolStripButton();
            this.panel3 = new System.Windows.Forms.Panel();
            this.chkAutoCopyDictName = new System.Windows.Forms.CheckBox();
            this.bFindImports = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.tbImports = new System.Windows.Forms.TextBox();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.bSave);
            this.panel1.Controls.Add(this.bClose);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 476);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(770, 33);
            this.panel1.TabIndex = 2;
            // 
            // bSave
            // 
            this.bSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bSave.Location = new System.Drawing.Point(611, 7);
            this.bSave.Name = "bSave";
            this.bSave.Size = new System.Drawing.Size(75, 23);
            this.bSave.TabIndex = 1;
            this.bSave.Text = "Сохранить";
            this.bSave.UseVisualStyleBackColor = true;
            this.bSave.Click += new System.EventHandler(this.bSave_Click);
            // 
            // bClose
            // 
            this.bClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bClose.Location = new System.Drawing.Point(692, 7);
            this.bClose.Name = "bClose";
            this.bClose.Size = new System.Drawing.Size(75, 23);
            this.bClose.TabIndex = 0;
            this.bClose.Text = "Закрыть";
            this.bClose.UseVisualStyleBackColor = true;
            this.bClose.Click += new System.EventHandler(this.bClose_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.bAutoBind);
            this.panel2.Controls.Add(this.bFindDicts);
            this.panel2.Controls.Add(this.tbDicts);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.chkRemain);
            this.panel2.Controls.Add(this.chkUnbinded);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(770, 52);
            this.panel2.TabIndex = 0;
            // 
            // bAutoBind
            // 
            this.bAutoBind.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bAutoBind.Location = new System.Drawing.Point(640, 10);
            this.bAutoBind.Name = "bAutoBind";
            this.bAutoBind.Size = new System.Drawing.Size(127, 36);
            this.bAutoBind.TabIndex = 5;
            this.bAutoBind.TabStop = false;
            this.bAutoBind.Text = "Связать автоматически";
            this.bAutoBind.UseVisualStyleBackColor = true;
            this.bAutoBind.Click += new System.EventHandler(this.bAutoBind_Click);
            // 
            // chkRemain
            // 
            this.chkRemain.AutoSize = true;
            this.chkRemain.Location = new System.Drawing.Point(310, 3);
            this.chkRemain.Name = "chkRemain";
            this.chkRemain.Size = new System.Drawing.Size(129, 17);
            this.chkRemain.TabIndex = 2;
            this.chkRemain.Text = "Только с остатками";
            this.chkRemain.UseVisualStyleBackColor = true;
            this.chkRemain.CheckedChanged += new System.EventHandler(this.chkRemain_CheckedChanged);
            // 
            // chkUnbinded
            // 
            this.chkUnbinded.AutoSize = true;
            this.chkUnbinded.Location = new System.Drawing.Point(141, 3);
            this.chkUnbinded.Name = "chkUnbinded";
            this.chkUnbinded.Size = new System.Drawing.Size(163, 17);
            this.chkUnbinded.TabIndex = 1;
            this.chkUnbinded.Text = "Только несопоставленные";
            this.chkUnbinded.UseVisualStyleBackColor = true;
            this.chkUnbinded.CheckedChanged += new System.EventHandler(this.chkUnbinded_CheckedChanged);
            // 
            // bFindDicts
            // 
            this.bFindDicts.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bFindDicts.Location = new System.Drawing.Point(559, 17);
            this.bFindDicts.Name = "bFindDicts";
            this.bFindDicts.Size = new System.Drawing.Size(75, 23);
            this.bFindDicts.TabIndex = 4;
            this.bFindDicts.Text = "Обновить";
            this.bFindDicts.UseVisualStyleBackColor = true;
            this.bFindDicts.Click += new System.EventHandler(this.bFindDicts_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(132, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Фильтр по справочнику:";
            // 
            // tbDicts
            // 
            this.tbDicts.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbDicts.Location = new System.Drawing.Point(6, 20);
            this.tbDicts.Name = "tbDicts";
            this.tbDicts.Size = new System.Drawing.Size(547, 20);
            this.tbDicts.TabIndex = 3;
            this.tbDicts.TextChanged += new System.EventHandler(this.tbDicts_TextChanged);
            this.tbDicts.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbDicts_KeyDown);
            // 
            // tecDictionary
            // 
            this.tecDictionary.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.tecDictionary.DataSource = null;
            this.tecDictionary.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tecDictionary.Location = new System.Drawing.Point(0, 0);
            this.tecDictionary.Mnemocode = "EXT_REF_DICT_VALUES";
            this.tecDictionary.Name = "tecDictionary";
            this.tecDictionary.ObjectList = null;
            this.tecDictionary.SearchingEnabled = true;
            this.tecDictionary.Size = new System.Drawing.Size(490, 177);
            this.tecDictionary.TabIndex = 0;
            // 
            // tecCodes
            // 
            this.tecCodes.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.tecCodes.DataSource = null;
            this.tecCodes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tecCodes.Location = new System.Drawing.Point(0, 25);
            this.tecCodes.Mnemocode = "EXT_REF_DICT_BIND_CODES";
            this.tecCodes.Name = "tecCodes";
            this.tecCodes.ObjectList = null;
            this.tecCodes.SearchingEnabled = true;
            this.tecCodes.Size = new System.Drawing.Size(276, 152);
            this.tecCodes.TabIndex = 1;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.tecDictionary);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.tecCodes);
            this.splitContainer1.Panel2.Controls.Add(this.toolStrip2);
            this.splitContainer1.Size = new System.Drawing.Size(770, 177);
            this.splitContainer1.SplitterDistance = 490;
            this.splitContainer1.TabIndex = 0;
            // 
            // toolStrip2
            // 
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbDelCode});
            this.toolStrip2.Location = new System.Drawing.Point(0, 0);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(276, 25);
            this.toolStrip2.TabIndex = 0;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // tsbDelCode
            // 
            this.tsbDelCode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbDelCode.Image = ((System.Drawing.Image)(resources.GetObject("tsbDelCode.Image")));
            this.tsbDelCode.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbDelCode.Name = "tsbDelCode";
            this.tsbDelCode.Size = new System.Drawing.Size(77, 22);
            this.tsbDelCode.Text = "Удалить код";
            this.tsbDelCode.Click += new System.EventHandler(this.tsbDelCode_Click);
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 52);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.splitContainer1);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.tecImports);
            this.splitContainer2.Panel2.Controls.Add(this.toolStrip1);
            this.splitContainer2.Panel2.Controls.Add(this.panel3);
            this.splitContainer2.Size = new System.Drawing.Size(770, 424);
            this.splitContainer2.SplitterDistance = 177;
            this.splitContainer2.TabIndex = 1;
            // 
            // tecImports
            // 
            this.tecImports.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.tecImports.DataSource = null;
            this.tecImports.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tecImports.Location = new System.Drawing.Point(0, 69);
            this.tecImports.Mnemocode = "EXT_REF_IMPORT_VALUES";
            this.tecImports.Name = "tecImports";
            this.tecImports.ObjectList = null;
            this.tecImports.SearchingEnabled = true;
            this.tecImports.Size = new System.Drawing.Size(770, 174);
            this.tecImports.TabIndex = 2;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbBind});
            this.toolStrip1.Location = new System.Drawing.Point(0, 44);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(770, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tsbBind
            // 
            this.tsbBind.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbBind.Image = ((System.Drawing.Image)(resources.GetObject("tsbBind.Image")));
            this.tsbBind.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbBind.Name = "tsbBind";
            this.tsbBind.Size = new System.Drawing.Size(91, 22);
            this.tsbBind.Text = "Привязать (F2)";
            this.tsbBind.Click += new System.EventHandler(this.tsbBind_Click);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.bFindImports);
            this.panel3.Controls.Add(this.tbImports);
            this.panel3.Controls.Add(this.label2);
            this.panel3.Controls.Add(this.chkAutoCopyDictName);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(770, 44);
            this.panel3.TabIndex = 0;
            // 
            // chkAutoCopyDictName
            // 
            this.chkAutoCopyDictName.AutoSize = true;
            this.chkAutoCopyDictName.Location = new System.Drawing.Point(215, 2);
            this.chkAutoCopyDictName.Name = "chkAutoCopyDictName";
            this.chkAutoCopyDictName.Size = new System.Drawing.Size(338, 17);
            this.chkAutoCopyDictName.TabIndex = 1;
            this.chkAutoCopyDictName.Text = "Копировать наименование из справочника в строку фильтра";
            this.chkAutoCopyDictName.UseVisualStyleBackColor = true;
            this.chkAutoCopyDictName.CheckedChanged += new System.EventHandler(this.chkAutoCopyDictName_CheckedChanged);
            // 
            // bFindImports
            // 
            this.bFindImports.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bFindImports.Location = new System.Drawing.Point(692, 16);
            this.bFindImports.Name = "bFindImports";
            this.bFindImports.Size = new System.Drawing.Size(75, 23);
            this.bFindImports.TabIndex = 3;
            this.bFindImports.Text = "Обновить";
            this.bFindImports.UseVisualStyleBackColor = true;
            this.bFindImports.Click += new System.EventHandler(this.bFindImports_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 3);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(206, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Фильтр по импортированным данным:";
            // 
            // tbImports
            // 
            this.tbImports.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbImports.Location = new System.Drawing.Point(6, 19);
            this.tbImports.Name = "tbImports";
            this.tbImports.Size = new System.Drawing.Size(680, 20);
            this.tbImports.TabIndex = 2;
            this.tbImports.TextChanged += new System.EventHandler(this.tbImports_TextChanged);
            this.tbImports.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbImports_KeyDown);
            // 
            // EditBindsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(770, 509);
            this.Controls.Add(this.splitContainer2);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.KeyPreview = true;
            this.Name = "EditBindsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Настройка сопоставлений";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EditBindsForm_FormClosing);
            this.Load += new System.EventHandler(this.EditBindsForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EditBindsForm_KeyDown);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button bClose;
        private System.Windows.Forms.Panel panel2;
        private ralraRex.MetaData.Core.MetaGe.TableEditorControl tecDictionary;
        private System.Windows.Forms.Button bFindImports;
        private System.Windows.Forms.Button bFindDicts;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbDicts;
        private ralraRex.MetaData.Core.MetaGe.TableEditorControl tecCodes;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private ralraRex.MetaData.Core.MetaGe.TableEditorControl tecImports;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbImports;
        private System.Windows.Forms.CheckBox chkAutoCopyDictName;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripButton tsbDelCode;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tsbBind;
        private System.Windows.Forms.Button bSave;
        private System.Windows.Forms.CheckBox chkUnbinded;
        private System.Windows.Forms.CheckBox chkRemain;
        private System.Windows.Forms.Button bAutoBind;
    }
}

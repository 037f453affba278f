namespace ralraRex.Invoice.Client.Views
{
    partial class InvoiceControlByBarcodeForm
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InvoiceControlByBarcodeForm));
            this.tecItems = new ralraRex.MetaData.Core.MetaGe.TableEditorControl();
            this.tecKizItemsEx = new ralraRex.MetaData.Core.MetaGe.TableEditorControl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonKiz = new System.Windows.Forms.Button();
            this.txtBarcode = new ralraRex.CommonEx.Controls.CueTextBox();
            this.bCheckBarcode = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.bSave = new System.Windows.Forms.Button();
            this.bCancel = new System.Windows.Forms.Button();
            this.bsTecItems = new System.Windows.Forms.BindingSource(this.components);
            this.bsTecNoItems = new System.Windows.Forms.BindingSource(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tecKizNoItemsEx = new ralraRex.MetaData.Core.MetaGe.TableEditorControl();
            this.tecNoItems = new ralraRex.MetaData.Core.MetaGe.TableEditorControl();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.panel4 = new System.Windows.Forms.Panel();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.tsmiBinding = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAutoBindingKiz = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiManualBindingKiz = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDetailsKiz = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDetailSelectedKiz = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDetailAllKiz = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bsTecItems)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsTecNoItems)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).BeginInit();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.panel3.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tecItems
            // 
            this.tecItems.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.tecItems.DataSource = null;
            this.tecItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tecItems.DoNotUseCustomRowHeader = false;
            this.tecItems.Location = new System.Drawing.Point(0, 0);
            this.tecItems.Mnemocode = "INVOICE_ITEM";
            this.tecItems.Name = "tecItems";
            this.tecItems.ObjectList = null;
            this.tecItems.Padding = new System.Windows.Forms.Padding(8);
            this.tecItems.SearchingEnabled = true;
            this.tecItems.Size = new System.Drawing.Size(514, 230);
            this.tecItems.SupportsSorting = true;
            this.tecItems.TabIndex = 3;
            this.tecItems.TabStop = false;
            // 
            // tecKizItemsEx
            // 
            this.tecKizItemsEx.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.tecKizItemsEx.DataSource = null;
            this.tecKizItemsEx.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tecKizItemsEx.DoNotUseCustomRowHeader = false;
            this.tecKizItemsEx.Location = new System.Drawing.Point(0, 0);
            this.tecKizItemsEx.Margin = new System.Windows.Forms.Padding(4);
            this.tecKizItemsEx.Mnemocode = "PLAN_FACT_SGTIN_LIST";
            this.tecKizItemsEx.Name = "tecKizItemsEx";
            this.tecKizItemsEx.ObjectList = null;
            this.tecKizItemsEx.Padding = new System.Windows.Forms.Padding(8);
            this.tecKizItemsEx.SearchingEnabled = true;
            this.tecKizItemsEx.Size = new System.Drawing.Size(438, 230);
            this.tecKizItemsEx.SupportsSorting = true;
            this.tecKizItemsEx.TabIndex = 27;
            this.tecKizItemsEx.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.buttonKiz);
            this.panel1.Controls.Add(this.txtBarcode);
            this.panel1.Controls.Add(this.bCheckBarcode);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 24);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.panel1.Size = new System.Drawing.Size(982, 38);
            this.panel1.TabIndex = 25;
            // 
            // buttonKiz
            // 
            this.buttonKiz.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonKiz.Image = ((System.Drawing.Image)(resources.GetObject("buttonKiz.Image")));
            this.buttonKiz.Location = new System.Drawing.Point(10, 0);
            this.buttonKiz.Margin = new System.Windows.Forms.Padding(14, 4, 4, 4);
            this.buttonKiz.Name = "buttonKiz";
            this.buttonKiz.Padding = new System.Windows.Forms.Padding(4);
            this.buttonKiz.Size = new System.Drawing.Size(53, 38);
            this.buttonKiz.TabIndex = 3;
            this.toolTip1.SetToolTip(this.buttonKiz, "Ввод КИЗ (F6)");
            this.buttonKiz.UseVisualStyleBackColor = false;
            this.buttonKiz.Click += new System.EventHandler(this.buttonKiz_Click);
            // 
            // txtBarcode
            // 
            this.txtBarcode.Cue = "Штрихкод товара...";
            this.txtBarcode.Location = new System.Drawing.Point(68, 9);
            this.txtBarcode.Name = "txtBarcode";
            this.txtBarcode.Size = new System.Drawing.Size(500, 20);
            this.txtBarcode.TabIndex = 0;
            this.txtBarcode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtBarcode_KeyDown);
            // 
            // bCheckBarcode
            // 
            this.bCheckBarcode.FlatAppearance.BorderSize = 0;
            this.bCheckBarcode.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bCheckBarcode.Image = ((System.Drawing.Image)(resources.GetObject("bCheckBarcode.Image")));
            this.bCheckBarcode.Location = new System.Drawing.Point(575, 6);
            this.bCheckBarcode.Name = "bCheckBarcode";
            this.bCheckBarcode.Size = new System.Drawing.Size(27, 25);
            this.bCheckBarcode.TabIndex = 2;
            this.bCheckBarcode.TabStop = false;
            this.bCheckBarcode.UseVisualStyleBackColor = true;
            this.bCheckBarcode.Click += new System.EventHandler(this.bCheckBarcode_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.bSave);
            this.panel2.Controls.Add(this.bCancel);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 542);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(5, 0, 5, 5);
            this.panel2.Size = new System.Drawing.Size(982, 40);
            this.panel2.TabIndex = 26;
            // 
            // bSave
            // 
            this.bSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bSave.Location = new System.Drawing.Point(784, 1);
            this.bSave.Name = "bSave";
            this.bSave.Size = new System.Drawing.Size(97, 30);
            this.bSave.TabIndex = 1;
            this.bSave.Text = "Сохранить";
            this.bSave.UseVisualStyleBackColor = true;
            this.bSave.Click += new System.EventHandler(this.bSave_Click);
            // 
            // bCancel
            // 
            this.bCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bCancel.Location = new System.Drawing.Point(887, 1);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(87, 30);
            this.bCancel.TabIndex = 2;
            this.bCancel.Text = "Отмена";
            this.bCancel.UseVisualStyleBackColor = true;
            this.bCancel.Click += new System.EventHandler(this.bCancel_Click);
            // 
            // tecKizNoItemsEx
            // 
            this.tecKizNoItemsEx.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.tecKizNoItemsEx.DataSource = null;
            this.tecKizNoItemsEx.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tecKizNoItemsEx.DoNotUseCustomRowHeader = false;
            this.tecKizNoItemsEx.Location = new System.Drawing.Point(0, 0);
            this.tecKizNoItemsEx.Margin = new System.Windows.Forms.Padding(4);
            this.tecKizNoItemsEx.Mnemocode = "SCANNED_SGTIN_ITEM";
            this.tecKizNoItemsEx.Name = "tecKizNoItemsEx";
            this.tecKizNoItemsEx.ObjectList = null;
            this.tecKizNoItemsEx.Padding = new System.Windows.Forms.Padding(8);
            this.tecKizNoItemsEx.SearchingEnabled = true;
            this.tecKizNoItemsEx.Size = new System.Drawing.Size(438, 193);
            this.tecKizNoItemsEx.SupportsSorting = true;
            this.tecKizNoItemsEx.TabIndex = 28;
            this.tecKizNoItemsEx.TabStop = false;
            // 
            // tecNoItems
            // 
            this.tecNoItems.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.tecNoItems.DataSource = null;
            this.tecNoItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tecNoItems.DoNotUseCustomRowHeader = false;
            this.tecNoItems.Location = new System.Drawing.Point(0, 0);
            this.tecNoItems.Margin = new System.Windows.Forms.Padding(4);
            this.tecNoItems.Mnemocode = "SCANNED_GTIN_GROUP";
            this.tecNoItems.Name = "tecNoItems";
            this.tecNoItems.ObjectList = null;
            this.tecNoItems.Padding = new System.Windows.Forms.Padding(8);
            this.tecNoItems.SearchingEnabled = true;
            this.tecNoItems.Size = new System.Drawing.Size(514, 193);
            this.tecNoItems.SupportsSorting = true;
            this.tecNoItems.TabIndex = 29;
            this.tecNoItems.TabStop = false;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 62);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(2);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
            this.splitContainer1.Panel1.Padding = new System.Windows.Forms.Padding(10, 10, 10, 0);
            this.splitContainer1.Panel2.Controls.Add(this.panel4);
            this.splitContainer1.Panel2.Controls.Add(this.panel3);
            this.splitContainer1.Size = new System.Drawing.Size(982, 480);
            this.splitContainer1.SplitterDistance = 240;
            this.splitContainer1.SplitterWidth = 3;
            this.splitContainer1.TabIndex = 30;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(10, 10);
            this.splitContainer2.Margin = new System.Windows.Forms.Padding(0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Panel1.Controls.Add(this.tecItems);
            this.splitContainer2.Panel2.Controls.Add(this.tecKizItemsEx);
            this.splitContainer2.Size = new System.Drawing.Size(962, 230);
            this.splitContainer2.SplitterDistance = 514;
            this.splitContainer2.SplitterWidth = 10;
            this.splitContainer2.TabIndex = 0;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.splitContainer3);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(0, 34);
            this.panel4.Name = "panel4";
            this.panel4.Padding = new System.Windows.Forms.Padding(10, 0, 10, 10);
            this.panel4.Size = new System.Drawing.Size(982, 203);
            this.panel4.TabIndex = 2;
            // 
            // splitContainer3
            // 
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.Location = new System.Drawing.Point(10, 0);
            this.splitContainer3.Margin = new System.Windows.Forms.Padding(2);
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Panel1.Controls.Add(this.tecNoItems);
            this.splitContainer3.Panel2.Controls.Add(this.tecKizNoItemsEx);
            this.splitContainer3.Size = new System.Drawing.Size(962, 193);
            this.splitContainer3.SplitterDistance = 514;
            this.splitContainer3.SplitterWidth = 10;
            this.splitContainer3.TabIndex = 0;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.label1);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(982, 34);
            this.panel3.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Margin = new System.Windows.Forms.Padding(0);
            this.label1.Name = "label1";
            this.label1.Padding = new System.Windows.Forms.Padding(20, 10, 0, 0);
            this.label1.Size = new System.Drawing.Size(194, 30);
            this.label1.TabIndex = 0;
            this.label1.Text = "Не привязанные КИЗ:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiBinding,
            this.tsmiDetailsKiz});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(982, 24);
            this.menuStrip1.TabIndex = 4;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // tsmiBinding
            // 
            this.tsmiBinding.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiAutoBindingKiz,
            this.tsmiManualBindingKiz});
            this.tsmiBinding.Name = "tsmiBinding";
            this.tsmiBinding.Size = new System.Drawing.Size(97, 20);
            this.tsmiBinding.Text = "Привязка КИЗ";
            // 
            // tsmiAutoBindingKiz
            // 
            this.tsmiAutoBindingKiz.Name = "tsmiAutoBindingKiz";
            this.tsmiAutoBindingKiz.ShortcutKeys = System.Windows.Forms.Keys.F4;
            this.tsmiAutoBindingKiz.Size = new System.Drawing.Size(183, 22);
            this.tsmiAutoBindingKiz.Text = "Автоматичкская";
            this.tsmiAutoBindingKiz.Click += new System.EventHandler(this.tsmiAutoBindingKiz_Click);
            // 
            // tsmiManualBindingKiz
            // 
            this.tsmiManualBindingKiz.Name = "tsmiManualBindingKiz";
            this.tsmiManualBindingKiz.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.tsmiManualBindingKiz.Size = new System.Drawing.Size(183, 22);
            this.tsmiManualBindingKiz.Text = "Ручная";
            this.tsmiManualBindingKiz.Click += new System.EventHandler(this.tsmiManualBindingKiz_Click);
            // 
            // tsmiDetailsKiz
            // 
            this.tsmiDetailsKiz.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiDetailSelectedKiz,
            this.tsmiDetailAllKiz});
            this.tsmiDetailsKiz.Name = "tsmiDetailsKiz";
            this.tsmiDetailsKiz.ShortcutKeyDisplayString = "";
            this.tsmiDetailsKiz.ShortcutKeys = System.Windows.Forms.Keys.F7;
            this.tsmiDetailsKiz.Size = new System.Drawing.Size(115, 20);
            this.tsmiDetailsKiz.Text = "Детализация КИЗ";
            // 
            // tsmiDetailSelectedKiz
            // 
            this.tsmiDetailSelectedKiz.Name = "tsmiDetailSelectedKiz";
            this.tsmiDetailSelectedKiz.ShortcutKeys = System.Windows.Forms.Keys.F7;
            this.tsmiDetailSelectedKiz.Size = new System.Drawing.Size(201, 22);
            this.tsmiDetailSelectedKiz.Text = "Выделенный";
            this.tsmiDetailSelectedKiz.Click += new System.EventHandler(this.tsmiDetailSelectedKiz_Click);
            // 
            // tsmiDetailAllKiz
            // 
            this.tsmiDetailAllKiz.Name = "tsmiDetailAllKiz";
            this.tsmiDetailAllKiz.ShortcutKeys = System.Windows.Forms.Keys.F9;
            this.tsmiDetailAllKiz.Size = new System.Drawing.Size(201, 22);
            this.tsmiDetailAllKiz.Text = "Все непривязанные";
            this.tsmiDetailAllKiz.Click += new System.EventHandler(this.tsmiDetailAllKiz_Click);
            // 
            // InvoiceControlByBarcodeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(982, 582);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "InvoiceControlByBarcodeForm";
            this.Text = "Контроль ";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bsTecItems)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsTecNoItems)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).EndInit();
            this.splitContainer3.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private ralraRex.MetaData.Core.MetaGe.TableEditorControl tecItems;
        private System.Windows.Forms.Panel panel1;
        private ralraRex.CommonEx.Controls.CueTextBox txtBarcode;
        private System.Windows.Forms.Button bCheckBarcode;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button bSave;
        private System.Windows.Forms.Button bCancel;
        private System.Windows.Forms.BindingSource bsTecItems;
        private System.Windows.Forms.BindingSource bsTecNoItems;
        private System.Windows.Forms.Button buttonKiz;
        private System.Windows.Forms.ToolTip toolTip1;
        private ralraRex.MetaData.Core.MetaGe.TableEditorControl tecKizItemsEx;
        private ralraRex.MetaData.Core.MetaGe.TableEditorControl tecKizNoItemsEx;
        private ralraRex.MetaData.Core.MetaGe.TableEditorControl tecNoItems;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.SplitContainer splitContainer3;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem tsmiBinding;
        private System.Windows.Forms.ToolStripMenuItem tsmiAutoBindingKiz;
        private System.Windows.Forms.ToolStripMenuItem tsmiManualBindingKiz;
        private System.Windows.Forms.ToolStripMenuItem tsmiDetailsKiz;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolStripMenuItem tsmiDetailSelectedKiz;
        private System.Windows.Forms.ToolStripMenuItem tsmiDetailAllKiz;
    }
}

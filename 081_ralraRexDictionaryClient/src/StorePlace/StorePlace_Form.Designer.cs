namespace ralraRex.Dictionary.Client.StorePlace
{
    partial class StorePlace_Form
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.txtName = new ralraRex.CommonEx.Controls.TextBoxEx();
            this.txtDescription = new ralraRex.CommonEx.Controls.TextBoxEx();
            this.panel1 = new System.Windows.Forms.Panel();
            this.bEditName = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tecGoods = new ralraRex.MetaData.Core.MetaGe.TableEditorControl();
            this.panel2 = new System.Windows.Forms.Panel();
            this.spGoods = new ralraRex.Client.Core.Controls.ralraRexSearchPanel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsbAddGoods = new System.Windows.Forms.ToolStripButton();
            this.tsbDelGoods = new System.Windows.Forms.ToolStripButton();
            this.pBottom.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // bOK
            // 
            this.bOK.Location = new System.Drawing.Point(549, 3);
            // 
            // bCancel
            // 
            this.bCancel.Location = new System.Drawing.Point(624, 3);
            // 
            // bSave
            // 
            this.bSave.Location = new System.Drawing.Point(474, 3);
            // 
            // pBottom
            // 
            this.pBottom.Location = new System.Drawing.Point(0, 386);
            this.pBottom.Size = new System.Drawing.Size(702, 29);
            this.pBottom.TabIndex = 2;
            // 
            // bPrev
            // 
            this.bPrev.Location = new System.Drawing.Point(306, 3);
            // 
            // bNext
            // 
            this.bNext.Location = new System.Drawing.Point(390, 3);
            // 
            // txtName
            // 
            this.txtName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtName.Location = new System.Drawing.Point(110, 12);
            this.txtName.MaxLength = 50;
            this.txtName.Name = "txtName";
            this.txtName.ReadOnly = true;
            this.txtName.Size = new System.Drawing.Size(482, 20);
            this.txtName.TabIndex = 1;
            // 
            // txtDescription
            // 
            this.txtDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDescription.Location = new System.Drawing.Point(110, 38);
            this.txtDescription.MaxLength = 50;
            this.txtDescription.Multiline = true;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new System.Drawing.Size(580, 60);
            this.txtDescription.TabIndex = 3;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.bEditName);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.txtDescription);
            this.panel1.Controls.Add(this.txtName);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(702, 107);
            this.panel1.TabIndex = 0;
            // 
            // bEditName
            // 
            this.bEditName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bEditName.Location = new System.Drawing.Point(598, 10);
            this.bEditName.Name = "bEditName";
            this.bEditName.Size = new System.Drawing.Size(92, 23);
            this.bEditName.TabIndex = 4;
            this.bEditName.Text = "Редактировать";
            this.bEditName.UseVisualStyleBackColor = true;
            this.bEditName.Click += new System.EventHandler(this.bEditName_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(13, 51);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(57, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Описание";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(83, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Наименование";
            // 
            // tecGoods
            // 
            this.tecGoods.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.tecGoods.DataSource = null;
            this.tecGoods.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tecGoods.Location = new System.Drawing.Point(0, 51);
            this.tecGoods.Mnemocode = "STORE_PLACE_GOODS";
            this.tecGoods.Name = "tecGoods";
            this.tecGoods.ObjectList = null;
            this.tecGoods.SearchingEnabled = true;
            this.tecGoods.Size = new System.Drawing.Size(702, 228);
            this.tecGoods.TabIndex = 1;
            this.tecGoods.Load += new System.EventHandler(this.tecGoods_Load);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.tecGoods);
            this.panel2.Controls.Add(this.spGoods);
            this.panel2.Controls.Add(this.toolStrip1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 107);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(702, 279);
            this.panel2.TabIndex = 7;
            // 
            // spGoods
            // 
            this.spGoods.Dock = System.Windows.Forms.DockStyle.Top;
            this.spGoods.ExcludeGoodsNotForSale = false;
            this.spGoods.Location = new System.Drawing.Point(0, 25);
            this.spGoods.Margin = new System.Windows.Forms.Padding(0);
            this.spGoods.MaximumSize = new System.Drawing.Size(0, 26);
            this.spGoods.MinimumSize = new System.Drawing.Size(400, 26);
            this.spGoods.Name = "spGoods";
            this.spGoods.SearchPlugin = ralraRex.Client.Core.Controls.SearchPlugin.Goods;
            this.spGoods.ShowNotFound = true;
            this.spGoods.Size = new System.Drawing.Size(702, 26);
            this.spGoods.TabIndex = 5;
            this.spGoods.ValuesChanged += new System.EventHandler<ralraRex.Client.Core.Controls.ValuesChangedEventArgs>(this.spGoods_ValuesChanged);
            this.spGoods.BeforePluginShow += new System.EventHandler<ralraRex.Client.Core.Controls.BeforePluginShowEventArgs>(this.spGoods_BeforePluginShow);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbAddGoods,
            this.tsbDelGoods});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(702, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tsbAddGoods
            // 
            this.tsbAddGoods.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbAddGoods.Image = global::ralraRex.Dictionary.Client.Properties.Resources.Добавить_16x16;
            this.tsbAddGoods.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAddGoods.Name = "tsbAddGoods";
            this.tsbAddGoods.Size = new System.Drawing.Size(23, 22);
            this.tsbAddGoods.Text = "Добавить товар";
            this.tsbAddGoods.Click += new System.EventHandler(this.tsbAddGoods_Click);
            // 
            // tsbDelGoods
            // 
            this.tsbDelGoods.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbDelGoods.Image = global::ralraRex.Dictionary.Client.Properties.Resources.Удалить_16x16;
            this.tsbDelGoods.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbDelGoods.Name = "tsbDelGoods";
            this.tsbDelGoods.Size = new System.Drawing.Size(23, 22);
            this.tsbDelGoods.Text = "Удалить товар";
            this.tsbDelGoods.Click += new System.EventHandler(this.tsbDelGoods_Click);
            // 
            // StorePlace_Form
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(702, 415);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "StorePlace_Form";
            this.Text = "Место хранения";
            this.Controls.SetChildIndex(this.pBottom, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.Controls.SetChildIndex(this.panel2, 0);
            this.pBottom.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private ralraRex.CommonEx.Controls.TextBoxEx txtName;
        private ralraRex.CommonEx.Controls.TextBoxEx txtDescription;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private ralraRex.Client.Core.Controls.ralraRexSearchPanel spGoods;
        private ralraRex.MetaData.Core.MetaGe.TableEditorControl tecGoods;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tsbAddGoods;
        private System.Windows.Forms.ToolStripButton tsbDelGoods;
        private System.Windows.Forms.Button bEditName;
    }
}

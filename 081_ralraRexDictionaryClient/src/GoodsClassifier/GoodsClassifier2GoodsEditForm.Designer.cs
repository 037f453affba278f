namespace ralraRex.Dictionary.Client.GoodsClassifier
{
    partial class GoodsClassifier2GoodsEditForm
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.tecGoodsClassifier = new ralraRex.MetaData.Core.MetaGe.TableEditorControl();
            this.tsGoodsClassifier = new System.Windows.Forms.ToolStrip();
            this.tsbAddGoodsClassifier = new System.Windows.Forms.ToolStripButton();
            this.tsbEditGoodsClassifier = new System.Windows.Forms.ToolStripButton();
            this.tsbDelGoodsClassifier = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbRefreshGoodsClassifier = new System.Windows.Forms.ToolStripButton();
            this.panel4 = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.tbGoodsClassifierFilter = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.tecGoods2Classifier = new ralraRex.MetaData.Core.MetaGe.TableEditorControl();
            this.tsGoodsClassifier2Goods = new System.Windows.Forms.ToolStrip();
            this.tsbAddGoods = new System.Windows.Forms.ToolStripButton();
            this.tsbDelGoods = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbRefreshGoods2Classifier = new System.Windows.Forms.ToolStripButton();
            this.label2 = new System.Windows.Forms.Label();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.panel1.SuspendLayout();
            this.tsGoodsClassifier.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tsGoodsClassifier2Goods.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tecGoodsClassifier);
            this.panel1.Controls.Add(this.tsGoodsClassifier);
            this.panel1.Controls.Add(this.panel4);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(584, 237);
            this.panel1.TabIndex = 0;
            // 
            // tecGoodsClassifier
            // 
            this.tecGoodsClassifier.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.tecGoodsClassifier.DataSource = null;
            this.tecGoodsClassifier.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tecGoodsClassifier.Location = new System.Drawing.Point(0, 71);
            this.tecGoodsClassifier.Mnemocode = "GOODS_CLASSIFIER_TAB";
            this.tecGoodsClassifier.Name = "tecGoodsClassifier";
            this.tecGoodsClassifier.ObjectList = null;
            this.tecGoodsClassifier.SearchingEnabled = true;
            this.tecGoodsClassifier.Size = new System.Drawing.Size(584, 166);
            this.tecGoodsClassifier.TabIndex = 2;
            // 
            // tsGoodsClassifier
            // 
            this.tsGoodsClassifier.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbAddGoodsClassifier,
            this.tsbEditGoodsClassifier,
            this.tsbDelGoodsClassifier,
            this.toolStripSeparator1,
            this.tsbRefreshGoodsClassifier});
            this.tsGoodsClassifier.Location = new System.Drawing.Point(0, 46);
            this.tsGoodsClassifier.Name = "tsGoodsClassifier";
            this.tsGoodsClassifier.Size = new System.Drawing.Size(584, 25);
            this.tsGoodsClassifier.TabIndex = 1;
            this.tsGoodsClassifier.Text = "toolStrip1";
            // 
            // tsbAddGoodsClassifier
            // 
            this.tsbAddGoodsClassifier.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbAddGoodsClassifier.Image = global::ralraRex.Dictionary.Client.Properties.Resources.Добавить_16x16;
            this.tsbAddGoodsClassifier.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAddGoodsClassifier.Name = "tsbAddGoodsClassifier";
            this.tsbAddGoodsClassifier.Size = new System.Drawing.Size(23, 22);
            this.tsbAddGoodsClassifier.Text = "toolStripButton1";
            this.tsbAddGoodsClassifier.ToolTipText = "Добавить группу аналогов";
            this.tsbAddGoodsClassifier.Click += new System.EventHandler(this.tsbAddGoodsClassifier_Click);
            // 
            // tsbEditGoodsClassifier
            // 
            this.tsbEditGoodsClassifier.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbEditGoodsClassifier.Image = global::ralraRex.Dictionary.Client.Properties.Resources.Редактировать_16x16;
            this.tsbEditGoodsClassifier.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbEditGoodsClassifier.Name = "tsbEditGoodsClassifier";
            this.tsbEditGoodsClassifier.Size = new System.Drawing.Size(23, 22);
            this.tsbEditGoodsClassifier.Text = "toolStripButton2";
            this.tsbEditGoodsClassifier.ToolTipText = "Изменить группу аналогов";
            this.tsbEditGoodsClassifier.Click += new System.EventHandler(this.tsbEditGoodsClassifier_Click);
            // 
            // tsbDelGoodsClassifier
            // 
            this.tsbDelGoodsClassifier.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbDelGoodsClassifier.Image = global::ralraRex.Dictionary.Client.Properties.Resources.Удалить_16x16;
            this.tsbDelGoodsClassifier.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbDelGoodsClassifier.Name = "tsbDelGoodsClassifier";
            this.tsbDelGoodsClassifier.Size = new System.Drawing.Size(23, 22);
            this.tsbDelGoodsClassifier.Text = "toolStripButton2";
            this.tsbDelGoodsClassifier.ToolTipText = "Удалить группу аналогов";
            this.tsbDelGoodsClassifier.Click += new System.EventHandler(this.tsbDelGoodsClassifier_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbRefreshGoodsClassifier
            // 
            this.tsbRefreshGoodsClassifier.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbRefreshGoodsClassifier.Image = global::ralraRex.Dictionary.Client.Properties.Resources.Обновить_16x16;
            this.tsbRefreshGoodsClassifier.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbRefreshGoodsClassifier.Name = "tsbRefreshGoodsClassifier";
            this.tsbRefreshGoodsClassifier.Size = new System.Drawing.Size(23, 22);
            this.tsbRefreshGoodsClassifier.Text = "toolStripButton3";
            this.tsbRefreshGoodsClassifier.ToolTipText = "Обновить группы аналогов";
            this.tsbRefreshGoodsClassifier.Click += new System.EventHandler(this.tsbRefreshGoodsClassifier_Click);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.label4);
            this.panel4.Controls.Add(this.tbGoodsClassifierFilter);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(0, 20);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(584, 26);
            this.panel4.TabIndex = 1;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(3, 6);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(86, 13);
            this.label4.TabIndex = 0;
            this.label4.Text = "Наименование:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tbGoodsClassifierFilter
            // 
            this.tbGoodsClassifierFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbGoodsClassifierFilter.Location = new System.Drawing.Point(95, 3);
            this.tbGoodsClassifierFilter.Name = "tbGoodsClassifierFilter";
            this.tbGoodsClassifierFilter.Size = new System.Drawing.Size(486, 20);
            this.tbGoodsClassifierFilter.TabIndex = 1;
            this.tbGoodsClassifierFilter.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbGoodsClassifierFilter_KeyDown);
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(584, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = "Группы аналогов:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.tecGoods2Classifier);
            this.panel2.Controls.Add(this.tsGoodsClassifier2Goods);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 240);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(584, 203);
            this.panel2.TabIndex = 1;
            // 
            // tecGoods2Classifier
            // 
            this.tecGoods2Classifier.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.tecGoods2Classifier.DataSource = null;
            this.tecGoods2Classifier.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tecGoods2Classifier.Location = new System.Drawing.Point(0, 45);
            this.tecGoods2Classifier.Mnemocode = "GOODS_CLASSIFIER_2_GOODS_TAB";
            this.tecGoods2Classifier.Name = "tecGoods2Classifier";
            this.tecGoods2Classifier.ObjectList = null;
            this.tecGoods2Classifier.SearchingEnabled = true;
            this.tecGoods2Classifier.Size = new System.Drawing.Size(584, 158);
            this.tecGoods2Classifier.TabIndex = 1;
            this.tecGoods2Classifier.GridCellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.tecGoods2Classifier_GridCellEndEdit);
            // 
            // tsGoodsClassifier2Goods
            // 
            this.tsGoodsClassifier2Goods.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbAddGoods,
            this.tsbDelGoods,
            this.toolStripSeparator2,
            this.tsbRefreshGoods2Classifier});
            this.tsGoodsClassifier2Goods.Location = new System.Drawing.Point(0, 20);
            this.tsGoodsClassifier2Goods.Name = "tsGoodsClassifier2Goods";
            this.tsGoodsClassifier2Goods.Size = new System.Drawing.Size(584, 25);
            this.tsGoodsClassifier2Goods.TabIndex = 0;
            this.tsGoodsClassifier2Goods.Text = "toolStrip2";
            // 
            // tsbAddGoods
            // 
            this.tsbAddGoods.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbAddGoods.Image = global::ralraRex.Dictionary.Client.Properties.Resources.Добавить_16x16;
            this.tsbAddGoods.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAddGoods.Name = "tsbAddGoods";
            this.tsbAddGoods.Size = new System.Drawing.Size(23, 22);
            this.tsbAddGoods.Text = "toolStripButton1";
            this.tsbAddGoods.ToolTipText = "Добавить товар в выбранную группу";
            this.tsbAddGoods.Click += new System.EventHandler(this.tsbAddGoods_Click);
            // 
            // tsbDelGoods
            // 
            this.tsbDelGoods.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbDelGoods.Image = global::ralraRex.Dictionary.Client.Properties.Resources.Убрать_16x16;
            this.tsbDelGoods.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbDelGoods.Name = "tsbDelGoods";
            this.tsbDelGoods.Size = new System.Drawing.Size(23, 22);
            this.tsbDelGoods.Text = "toolStripButton1";
            this.tsbDelGoods.ToolTipText = "Удалить товар(ы) из выбранной группы";
            this.tsbDelGoods.Click += new System.EventHandler(this.tsbDelGoods_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbRefreshGoods2Classifier
            // 
            this.tsbRefreshGoods2Classifier.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbRefreshGoods2Classifier.Image = global::ralraRex.Dictionary.Client.Properties.Resources.Обновить_16x16;
            this.tsbRefreshGoods2Classifier.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbRefreshGoods2Classifier.Name = "tsbRefreshGoods2Classifier";
            this.tsbRefreshGoods2Classifier.Size = new System.Drawing.Size(23, 22);
            this.tsbRefreshGoods2Classifier.Text = "toolStripButton1";
            this.tsbRefreshGoods2Classifier.ToolTipText = "Обновить список товаров в выбранной группе";
            this.tsbRefreshGoods2Classifier.Click += new System.EventHandler(this.tsbRefreshGoods2Classifier_Click);
            // 
            // label2
            // 
            this.label2.Dock = System.Windows.Forms.DockStyle.Top;
            this.label2.Location = new System.Drawing.Point(0, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(584, 20);
            this.label2.TabIndex = 0;
            this.label2.Text = "Товары в выбранной группе:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter1.Location = new System.Drawing.Point(0, 237);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(584, 3);
            this.splitter1.TabIndex = 7;
            this.splitter1.TabStop = false;
            // 
            // GoodsClassifier2GoodsEditForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 443);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.panel1);
            this.MinimumSize = new System.Drawing.Size(600, 400);
            this.Name = "GoodsClassifier2GoodsEditForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Настройка групп аналогов";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.GoodsClassifier2GoodsBindForm_FormClosed);
            this.Load += new System.EventHandler(this.GoodsClassifier2GoodsBindForm_Load);
            this.Shown += new System.EventHandler(this.GoodsClassifier2GoodsBindForm_Shown);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tsGoodsClassifier.ResumeLayout(false);
            this.tsGoodsClassifier.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.tsGoodsClassifier2Goods.ResumeLayout(false);
            this.tsGoodsClassifier2Goods.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel2;
        private ralraRex.MetaData.Core.MetaGe.TableEditorControl tecGoodsClassifier;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.ToolStrip tsGoodsClassifier;
        private System.Windows.Forms.ToolStripButton tsbAddGoodsClassifier;
        private System.Windows.Forms.ToolStripButton tsbDelGoodsClassifier;
        private System.Windows.Forms.ToolStrip tsGoodsClassifier2Goods;
        private System.Windows.Forms.ToolStripButton tsbDelGoods;
        private ralraRex.MetaData.Core.MetaGe.TableEditorControl tecGoods2Classifier;
        private System.Windows.Forms.ToolStripButton tsbEditGoodsClassifier;
        private System.Windows.Forms.ToolStripButton tsbRefreshGoodsClassifier;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton tsbRefreshGoods2Classifier;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox tbGoodsClassifierFilter;
        private System.Windows.Forms.ToolStripButton tsbAddGoods;
    }
}

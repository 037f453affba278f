using System.ComponentModel;
using System.Windows.Forms;
using ralraRex.Dictionary.Client.Properties;

namespace ralraRex.Dictionary.Client.CategoricalGroups
{
    using Resources = ralraRex.Dictionary.Client.Properties.Resources;
    partial class CategoricalGroups2GoodsBindForm
    {
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label FilterLabel;
        private System.Windows.Forms.TextBox tbCategoricalGroupsFilter;
        private System.Windows.Forms.Label CategoricalGroupsLabel;
        private System.Windows.Forms.Panel panel1;
        private MetaData.Core.MetaGe.TableEditorControl tecCategoricalGroups;
        private System.Windows.Forms.ToolStrip tsGoodsClassifier;
        private System.Windows.Forms.ToolStripButton tsbAddCategoricalGroup;
        private System.Windows.Forms.ToolStripButton tsbEditCategoricalGroup;
        private System.Windows.Forms.ToolStripButton tsbDelCategoricalGroup;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tsbRefreshCategoricalGroup;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.Panel panel2;
        private MetaData.Core.MetaGe.TableEditorControl tecGoods2CategorialGroups;
        private System.Windows.Forms.ToolStrip tsGoodsClassifier2Goods;
        private System.Windows.Forms.ToolStripButton tsbDelGoodsFromGroup;
        private System.Windows.Forms.ToolStripButton tsbHelp;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton tsbRefreshGoods2Classifier;
        private System.Windows.Forms.Label CategoricalGoodsLabel;
        private System.Windows.Forms.Splitter splitter2;
        private System.Windows.Forms.Panel panel3;
        private MetaData.Core.MetaGe.TableEditorControl tecGoods;
        private System.Windows.Forms.ToolStrip tsGoods;
        private System.Windows.Forms.ToolStripButton tsbAdd2Group;
        private System.Windows.Forms.ToolStripButton tsbAdd2NewGroup;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton tsbRefreshGoods;
        private Panel panel5;
        private TextBox tbGoodsFilter;
        private Label lSearch;
        private Label GoodsLabel;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CategoricalGroups2GoodsBindForm));
            this.panel4 = new System.Windows.Forms.Panel();
            this.FilterLabel = new System.Windows.Forms.Label();
            this.tbCategoricalGroupsFilter = new System.Windows.Forms.TextBox();
            this.CategoricalGroupsLabel = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tecCategoricalGroups = new ralraRex.MetaData.Core.MetaGe.TableEditorControl();
            this.tsGoodsClassifier = new System.Windows.Forms.ToolStrip();
            this.tsbAddCategoricalGroup = new System.Windows.Forms.ToolStripButton();
            this.tsbEditCategoricalGroup = new System.Windows.Forms.ToolStripButton();
            this.tsbDelCategoricalGroup = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbRefreshCategoricalGroup = new System.Windows.Forms.ToolStripButton();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.panel2 = new System.Windows.Forms.Panel();
            this.tecGoods2CategorialGroups = new ralraRex.MetaData.Core.MetaGe.TableEditorControl();
            this.tsGoodsClassifier2Goods = new System.Windows.Forms.ToolStrip();
            this.tsbDelGoodsFromGroup = new System.Windows.Forms.ToolStripButton();
            this.tsbHelp = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbRefreshGoods2Classifier = new System.Windows.Forms.ToolStripButton();
            this.CategoricalGoodsLabel = new System.Windows.Forms.Label();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.panel3 = new System.Windows.Forms.Panel();
            this.tecGoods = new ralraRex.MetaData.Core.MetaGe.TableEditorControl();
            this.tsGoods = new System.Windows.Forms.ToolStrip();
            this.tsbAdd2Group = new System.Windows.Forms.ToolStripButton();
            this.tsbAdd2NewGroup = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbRefreshGoods = new System.Windows.Forms.ToolStripButton();
            this.panel5 = new System.Windows.Forms.Panel();
            this.tbGoodsFilter = new System.Windows.Forms.TextBox();
            this.lSearch = new System.Windows.Forms.Label();
            this.GoodsLabel = new System.Windows.Forms.Label();
            this.panel4.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tsGoodsClassifier.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tsGoodsClassifier2Goods.SuspendLayout();
            this.panel3.SuspendLayout();
            this.tsGoods.SuspendLayout();
            this.panel5.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.tbCategoricalGroupsFilter);
            this.panel4.Controls.Add(this.FilterLabel);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(0, 13);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(705, 26);
            this.panel4.TabIndex = 3;
            // 
            // FilterLabel
            // 
            this.FilterLabel.AutoSize = true;
            this.FilterLabel.Location = new System.Drawing.Point(3, 6);
            this.FilterLabel.Name = "FilterLabel";
            this.FilterLabel.Size = new System.Drawing.Size(50, 13);
            this.FilterLabel.TabIndex = 0;
            this.FilterLabel.Text = "Фильтр:";
            // 
            // tbCategoricalGroupsFilter
            // 
            this.tbCategoricalGroupsFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbCategoricalGroupsFilter.Location = new System.Drawing.Point(59, 3);
            this.tbCategoricalGroupsFilter.Name = "tbCategoricalGroupsFilter";
            this.tbCategoricalGroupsFilter.Size = new System.Drawing.Size(622, 20);
            this.tbCategoricalGroupsFilter.TabIndex = 1;
            this.tbCategoricalGroupsFilter.Enter += OnGridEnter;
            this.tbCategoricalGroupsFilter.Leave += OnGridLeave;
            this.tbCategoricalGroupsFilter.KeyDown += TbCategoricalGroupsFilterKeyDown;
            // 
            // CategoricalGroupsLabel
            // 
            this.CategoricalGroupsLabel.AutoSize = true;
            this.CategoricalGroupsLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.CategoricalGroupsLabel.Location = new System.Drawing.Point(0, 0);
            this.CategoricalGroupsLabel.Name = "CategoricalGroupsLabel";
            this.CategoricalGroupsLabel.Size = new System.Drawing.Size(122, 13);
            this.CategoricalGroupsLabel.TabIndex = 2;
            this.CategoricalGroupsLabel.Text = "Категорийные группы:";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tecCategoricalGroups);
            this.panel1.Controls.Add(this.tsGoodsClassifier);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 39);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(705, 134);
            this.panel1.TabIndex = 4;
            // 
            // tecCategoricalGroups
            // 
            this.tecCategoricalGroups.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.tecCategoricalGroups.DataSource = null;
            this.tecCategoricalGroups.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tecCategoricalGroups.Location = new System.Drawing.Point(0, 0);
            this.tecCategoricalGroups.Mnemocode = "CATEGORICAL_GROUPS_TAB";
            this.tecCategoricalGroups.Name = "tecCategoricalGroups";
            this.tecCategoricalGroups.ObjectList = null;
            this.tecCategoricalGroups.SearchingEnabled = true;
            this.tecCategoricalGroups.Size = new System.Drawing.Size(681, 134);
            this.tecCategoricalGroups.TabIndex = 4;
            // 
            // tsGoodsClassifier
            // 
            this.tsGoodsClassifier.Dock = System.Windows.Forms.DockStyle.Right;
            this.tsGoodsClassifier.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbAddCategoricalGroup,
            this.tsbEditCategoricalGroup,
            this.tsbDelCategoricalGroup,
            this.toolStripSeparator1,
            this.tsbRefreshCategoricalGroup});
            this.tsGoodsClassifier.Location = new System.Drawing.Point(681, 0);
            this.tsGoodsClassifier.Name = "tsGoodsClassifier";
            this.tsGoodsClassifier.Size = new System.Drawing.Size(24, 134);
            this.tsGoodsClassifier.TabIndex = 5;
            this.tsGoodsClassifier.Text = "toolStrip1";
            // 
            // tsbAddCategoricalGroup
            // 
            this.tsbAddCategoricalGroup.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbAddCategoricalGroup.Image = Resources.Добавить_16x16;
            this.tsbAddCategoricalGroup.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAddCategoricalGroup.Name = "tsbAddCategoricalGroup";
            this.tsbAddCategoricalGroup.Size = new System.Drawing.Size(21, 20);
            this.tsbAddCategoricalGroup.Text = "toolStripButton1";
            this.tsbAddCategoricalGroup.ToolTipText = "Добавить категорийную группу";
            this.tsbAddCategoricalGroup.Click += new System.EventHandler(this.TsbAddCategoricalGroupClick);
            // 
            // tsbEditCategoricalGroup
            // 
            this.tsbEditCategoricalGroup.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbEditCategoricalGroup.Image = Resources.Редактировать_16x16;
            this.tsbEditCategoricalGroup.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbEditCategoricalGroup.Name = "tsbEditCategoricalGroup";
            this.tsbEditCategoricalGroup.Size = new System.Drawing.Size(21, 20);
            this.tsbEditCategoricalGroup.Text = "toolStripButton2";
            this.tsbEditCategoricalGroup.ToolTipText = "Изменить категорийную группу";
            this.tsbEditCategoricalGroup.Click += new System.EventHandler(this.TsbEditCategoricalGroupClick);
            // 
            // tsbDelCategoricalGroup
            // 
            this.tsbDelCategoricalGroup.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbDelCategoricalGroup.Image = Resources.Удалить_16x16;
            this.tsbDelCategoricalGroup.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbDelCategoricalGroup.Name = "tsbDelCategoricalGroup";
            this.tsbDelCategoricalGroup.Size = new System.Drawing.Size(21, 20);
            this.tsbDelCategoricalGroup.Text = "toolStripButton2";
            this.tsbDelCategoricalGroup.ToolTipText = "Удалить категорийную группу";
            this.tsbDelCategoricalGroup.Click += new System.EventHandler(this.TsbDelCategoricalGroupClick);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(21, 6);
            // 
            // tsbRefreshCategoricalGroup
            // 
            this.tsbRefreshCategoricalGroup.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbRefreshCategoricalGroup.Image = Resources.Обновить_16x16;
            this.tsbRefreshCategoricalGroup.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbRefreshCategoricalGroup.Name = "tsbRefreshCategoricalGroup";
            this.tsbRefreshCategoricalGroup.Size = new System.Drawing.Size(21, 20);
            this.tsbRefreshCategoricalGroup.Text = "toolStripButton3";
            this.tsbRefreshCategoricalGroup.ToolTipText = "Обновить список категорийных групп";
            this.tsbRefreshCategoricalGroup.Click += new System.EventHandler(this.TsbRefreshCategoricalGroupClick);
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter1.Location = new System.Drawing.Point(0, 173);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(705, 3);
            this.splitter1.TabIndex = 7;
            this.splitter1.TabStop = false;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.tecGoods2CategorialGroups);
            this.panel2.Controls.Add(this.tsGoodsClassifier2Goods);
            this.panel2.Controls.Add(this.CategoricalGoodsLabel);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 176);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(705, 115);
            this.panel2.TabIndex = 8;
            // 
            // tecGoods2CategorialGroups
            // 
            this.tecGoods2CategorialGroups.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.tecGoods2CategorialGroups.DataSource = null;
            this.tecGoods2CategorialGroups.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tecGoods2CategorialGroups.Location = new System.Drawing.Point(0, 13);
            this.tecGoods2CategorialGroups.Mnemocode = "CATEGORICAL_GROUPS_2_GOODS_TAB";
            this.tecGoods2CategorialGroups.Name = "tecGoods2CategorialGroups";
            this.tecGoods2CategorialGroups.ObjectList = null;
            this.tecGoods2CategorialGroups.SearchingEnabled = true;
            this.tecGoods2CategorialGroups.Size = new System.Drawing.Size(681, 102);
            this.tecGoods2CategorialGroups.TabIndex = 4;
            this.tecGoods2CategorialGroups.GridCellEndEdit += TecGoods2CategorialGroupsGridCellEndEdit;
            // 
            // tsGoodsClassifier2Goods
            // 
            this.tsGoodsClassifier2Goods.Dock = System.Windows.Forms.DockStyle.Right;
            this.tsGoodsClassifier2Goods.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                                                  this.tsbDelGoodsFromGroup,
                                                   this.tsbHelp,
                                                  this.toolStripSeparator2,
                                                  this.tsbRefreshGoods2Classifier});
            this.tsGoodsClassifier2Goods.Location = new System.Drawing.Point(681, 13);
            this.tsGoodsClassifier2Goods.Name = "tsGoodsClassifier2Goods";
            this.tsGoodsClassifier2Goods.Size = new System.Drawing.Size(24, 102);
            this.tsGoodsClassifier2Goods.TabIndex = 5;
            this.tsGoodsClassifier2Goods.Text = "Наиболее часто совместно продаваемые товары";
            // 
            // tsbDelGoodsFromGroup
            // 
            this.tsbDelGoodsFromGroup.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbDelGoodsFromGroup.Image = Resources.Удалить_16x16;
            this.tsbDelGoodsFromGroup.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbDelGoodsFromGroup.Name = "tsbDelGoodsFromGroup";
            this.tsbDelGoodsFromGroup.Size = new System.Drawing.Size(21, 20);
            this.tsbDelGoodsFromGroup.Text = "toolStripButton1";
            this.tsbDelGoodsFromGroup.ToolTipText = "Удалить товар(ы) из выбранной группы";
            this.tsbDelGoodsFromGroup.Click += new System.EventHandler(this.TsbDelGoodsFromGroupClick);
            // 
            // tsbHelp
            // 
            this.tsbHelp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbHelp.Image = ((System.Drawing.Image)(resources.GetObject("tsbHelp.Image")));
            this.tsbHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbHelp.Name = "tsbHelp";
            this.tsbHelp.Size = new System.Drawing.Size(21, 20);
            this.tsbHelp.Text = "Наиболее часто совместно продаваемые товары";
            this.tsbHelp.Click += new System.EventHandler(this.TsbHelpClick);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(21, 6);
            // 
            // tsbRefreshGoods2Classifier
            // 
            this.tsbRefreshGoods2Classifier.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbRefreshGoods2Classifier.Image = Resources.Обновить_16x16;
            this.tsbRefreshGoods2Classifier.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbRefreshGoods2Classifier.Name = "tsbRefreshGoods2Classifier";
            this.tsbRefreshGoods2Classifier.Size = new System.Drawing.Size(21, 20);
            this.tsbRefreshGoods2Classifier.Text = "toolStripButton1";
            this.tsbRefreshGoods2Classifier.ToolTipText = "Обновить список товаров в выбранной группе";
            this.tsbRefreshGoods2Classifier.Click += new System.EventHandler(this.TsbRefreshGoods2ClassifierClick);
            // 
            // CategoricalGoodsLabel
            // 
            this.CategoricalGoodsLabel.AutoSize = true;
            this.CategoricalGoodsLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.CategoricalGoodsLabel.Location = new System.Drawing.Point(0, 0);
            this.CategoricalGoodsLabel.Name = "CategoricalGoodsLabel";
            this.CategoricalGoodsLabel.Size = new System.Drawing.Size(154, 13);
            this.CategoricalGoodsLabel.TabIndex = 3;
            this.CategoricalGoodsLabel.Text = "Товары в выбранной группе:";
            // 
            // splitter2
            // 
            this.splitter2.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter2.Location = new System.Drawing.Point(0, 291);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(705, 3);
            this.splitter2.TabIndex = 10;
            this.splitter2.TabStop = false;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.tecGoods);
            this.panel3.Controls.Add(this.tsGoods);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 318);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(705, 159);
            this.panel3.TabIndex = 11;
            // 
            // tecGoods
            // 
            this.tecGoods.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.tecGoods.DataSource = null;
            this.tecGoods.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tecGoods.Location = new System.Drawing.Point(0, 0);
            this.tecGoods.Mnemocode = "GOODS_2_CATEGORICAL_GROUPS_TAB";
            this.tecGoods.Name = "tecGoods";
            this.tecGoods.ObjectList = null;
            this.tecGoods.SearchingEnabled = true;
            this.tecGoods.Size = new System.Drawing.Size(681, 159);
            this.tecGoods.TabIndex = 7;
            // 
            // tsGoods
            // 
            this.tsGoods.Dock = System.Windows.Forms.DockStyle.Right;
            this.tsGoods.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbAdd2Group,
            this.tsbAdd2NewGroup,
            this.toolStripSeparator3,
            this.tsbRefreshGoods});
            this.tsGoods.Location = new System.Drawing.Point(681, 0);
            this.tsGoods.Name = "tsGoods";
            this.tsGoods.Size = new System.Drawing.Size(24, 159);
            this.tsGoods.TabIndex = 5;
            this.tsGoods.Text = "toolStrip3";
            // 
            // tsbAdd2Group
            // 
            this.tsbAdd2Group.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbAdd2Group.Image = Resources.export_16x16;
            this.tsbAdd2Group.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAdd2Group.Name = "tsbAdd2Group";
            this.tsbAdd2Group.Size = new System.Drawing.Size(21, 20);
            this.tsbAdd2Group.Text = "Добавить в текущую категорийную группу";
            this.tsbAdd2Group.ToolTipText = "Добавить в текущую категорийную группу";
            this.tsbAdd2Group.Click += new System.EventHandler(this.TsbAdd2GroupClick);
            // 
            // tsbAdd2NewGroup
            // 
            this.tsbAdd2NewGroup.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbAdd2NewGroup.Image = Resources.Добавить_16x16;
            this.tsbAdd2NewGroup.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAdd2NewGroup.Name = "tsbAdd2NewGroup";
            this.tsbAdd2NewGroup.Size = new System.Drawing.Size(21, 20);
            this.tsbAdd2NewGroup.Text = "Добавить товар в новую категорийную группу";
            this.tsbAdd2NewGroup.Click += new System.EventHandler(this.TsbAdd2NewGroupClick);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(21, 6);
            // 
            // tsbRefreshGoods
            // 
            this.tsbRefreshGoods.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbRefreshGoods.Image = Resources.Обновить_16x16;
            this.tsbRefreshGoods.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbRefreshGoods.Name = "tsbRefreshGoods";
            this.tsbRefreshGoods.Size = new System.Drawing.Size(21, 20);
            this.tsbRefreshGoods.Text = "toolStripButton1";
            this.tsbRefreshGoods.ToolTipText = "Обновить список товаров";
            this.tsbRefreshGoods.Click += new System.EventHandler(this.TsbRefreshGoodsClick);
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.tbGoodsFilter);
            this.panel5.Controls.Add(this.lSearch);
            this.panel5.Controls.Add(this.GoodsLabel);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel5.Location = new System.Drawing.Point(0, 294);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(705, 24);
            this.panel5.TabIndex = 12;
            // 
            // tbGoodsFilter
            // 
            this.tbGoodsFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbGoodsFilter.Location = new System.Drawing.Point(58, 4);
            this.tbGoodsFilter.Name = "tbGoodsFilter";
            this.tbGoodsFilter.Size = new System.Drawing.Size(623, 20);
            this.tbGoodsFilter.TabIndex = 2;
            this.tbGoodsFilter.KeyDown += TbGoodsFilterKeyDown;
            // 
            // lSearch
            // 
            this.lSearch.AutoSize = true;
            this.lSearch.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lSearch.Location = new System.Drawing.Point(55, 0);
            this.lSearch.Name = "lSearch";
            this.lSearch.Size = new System.Drawing.Size(0, 13);
            this.lSearch.TabIndex = 1;
            this.lSearch.Visible = false;
            // 
            // GoodsLabel
            // 
            this.GoodsLabel.AutoSize = true;
            this.GoodsLabel.Location = new System.Drawing.Point(3, 7);
            this.GoodsLabel.Name = "GoodsLabel";
            this.GoodsLabel.Size = new System.Drawing.Size(49, 13);
            this.GoodsLabel.TabIndex = 0;
            this.GoodsLabel.Text = "Товары:";
            // 
            // CategoricalGroups2GoodsBindForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(705, 477);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel5);
            this.Controls.Add(this.splitter2);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.CategoricalGroupsLabel);
            this.Name = "CategoricalGroups2GoodsBindForm";
            this.ShowIcon = false;
            this.Text = "Настройки категорийных групп";
            this.Load += CategoricalGroups2GoodsBindFormLoad;
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tsGoodsClassifier.ResumeLayout(false);
            this.tsGoodsClassifier.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.tsGoodsClassifier2Goods.ResumeLayout(false);
            this.tsGoodsClassifier2Goods.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.tsGoods.ResumeLayout(false);
            this.tsGoods.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}

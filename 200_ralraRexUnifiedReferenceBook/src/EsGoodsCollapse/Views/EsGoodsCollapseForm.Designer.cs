namespace ralraRex.UnifiedReferenceBook.EsGoodsCollapse.Views
{
    partial class EsGoodsCollapseForm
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
            this.components = new System.ComponentModel.Container();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.filterSplitter = new System.Windows.Forms.Splitter();
            this.tools = new System.Windows.Forms.ToolStrip();
            this.toolRefresh = new System.Windows.Forms.ToolStripButton();
            this.toolCollapse = new System.Windows.Forms.ToolStripButton();
            this.toolConfirm = new System.Windows.Forms.ToolStripButton();
            this.toolRemove = new System.Windows.Forms.ToolStripButton();
            this.toolRemoveSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.toolAttributes = new System.Windows.Forms.ToolStripButton();
            this.toolAttributeSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.toolPeriodLabel = new System.Windows.Forms.ToolStripLabel();
            this.toolTopLabel = new System.Windows.Forms.ToolStripLabel();
            this.period = new ralraRex.MetaData.Client.UCPeriod();
            this.chkAll = new System.Windows.Forms.CheckBox();
            this.nbTop = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.chkOnlyActive = new System.Windows.Forms.CheckBox();
            this.filterGrid = new System.Windows.Forms.PropertyGrid();
            this.legendView = new System.Windows.Forms.ListView();
            this.panelFilter = new System.Windows.Forms.Panel();
            this.labelFilter = new System.Windows.Forms.Label();
            this.panelContainer = new ralraRex.UnifiedReferenceBook.EsGoodsCollapse.Views.HorizontalTileContainer();
            this.panelGoods = new System.Windows.Forms.Panel();
            this.goodsGrid = new ralraRex.UnifiedReferenceBook.Controls.TableEditorCollapse();
            this.popup = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.popupRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.popupCollapse = new System.Windows.Forms.ToolStripMenuItem();
            this.popupConfirm = new System.Windows.Forms.ToolStripMenuItem();
            this.popupRemove = new System.Windows.Forms.ToolStripMenuItem();
            this.popupRemoveSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.popupAttributes = new System.Windows.Forms.ToolStripMenuItem();
            this.label1 = new System.Windows.Forms.Label();
            this.panelBind = new System.Windows.Forms.Panel();
            this.bindGrid = new ralraRex.UnifiedReferenceBook.Controls.TableEditorCollapse();
            this.label2 = new System.Windows.Forms.Label();
            this.panelEs = new System.Windows.Forms.Panel();
            this.esGrid = new ralraRex.UnifiedReferenceBook.Controls.TableEditorCollapse();
            this.label3 = new System.Windows.Forms.Label();
            this.tools.SuspendLayout();
            this.panelContainer.PanelContainer.SuspendLayout();
            this.panelGoods.SuspendLayout();
            this.popup.SuspendLayout();
            this.panelBind.SuspendLayout();
            this.panelEs.SuspendLayout();
            this.SuspendLayout();
            // 
            // timer
            // 
            this.timer.Tick += new System.EventHandler(this.TimerTick);
            // 
            // filterSplitter
            // 
            this.filterSplitter.Dock = System.Windows.Forms.DockStyle.Left;
            this.filterSplitter.Location = new System.Drawing.Point(250, 13);
            // 
            // tools
            // 
            this.tools.AutoSize = false;
            this.tools.GripMargin = new System.Windows.Forms.Padding(0);
            this.tools.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tools.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolRefresh,
            this.toolCollapse,
            this.toolConfirm,
            this.toolRemove,
            this.toolRemoveSeparator,
            this.toolAttributes,
            this.toolAttributeSeparator,
            this.toolPeriodLabel,
            this.toolTopLabel});
            this.tools.Location = new System.Drawing.Point(0, 0);
            this.tools.Name = "tools";
            this.tools.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.tools.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.tools.Size = new System.Drawing.Size(823, 27);
            this.tools.TabIndex = 0;
            // 
            // toolRefresh
            // 
            this.toolRefresh.Image = global::ralraRex.UnifiedReferenceBook.Properties.Resources.refresh;
            this.toolRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolRefresh.Margin = new System.Windows.Forms.Padding(0);
            this.toolRefresh.Name = "toolRefresh";
            this.toolRefresh.Size = new System.Drawing.Size(23, 25);
            this.toolRefresh.ToolTipText = "Обновить";
            this.toolRefresh.Text = "Обновить";
            this.toolRefresh.Click += new System.EventHandler(this.ButtonRefreshClick);
            // 
            // toolCollapse
            // 
            this.toolCollapse.Image = global::ralraRex.UnifiedReferenceBook.Properties.Resources.config;
            this.toolCollapse.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolCollapse.Margin = new System.Windows.Forms.Padding(0);
            this.toolCollapse.Name = "toolCollapse";
            this.toolCollapse.Size = new System.Drawing.Size(23, 25);
            this.toolCollapse.ToolTipText = "Свернуть";
            this.toolCollapse.Text = "Свернуть";
            this.toolCollapse.Click += new System.EventHandler(this.ButtonCollapseClick);
            // 
            // toolConfirm
            // 
            this.toolConfirm.Image = global::ralraRex.UnifiedReferenceBook.Properties.Resources.accept;
            this.toolConfirm.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolConfirm.Margin = new System.Windows.Forms.Padding(0);
            this.toolConfirm.Name = "toolConfirm";
            this.toolConfirm.Size = new System.Drawing.Size(23, 25);
            this.toolConfirm.ToolTipText = "Подтвердить";
            this.toolConfirm.Text = "Подтвердить";
            this.toolConfirm.Click += new System.EventHandler(this.ButtonConfirmClick);
            // 
            // toolRemove
            // 
            this.toolRemove.Image = global::ralraRex.UnifiedReferenceBook.Properties.Resources.delmark;
            this.toolRemove.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolRemove.Margin = new System.Windows.Forms.Padding(0);
            this.toolRemove.Name = "toolRemove";
            this.toolRemove.Size = new System.Drawing.Size(23, 25);
            this.toolRemove.ToolTipText = "Удалить";
            this.toolRemove.Text = "Удалить";
            this.toolRemove.Click += new System.EventHandler(this.ButtonRemoveClick);
            // 
            // toolRemoveSeparator
            // 
            this.toolRemoveSeparator.Name = "toolRemoveSeparator";
            this.toolRemoveSeparator.Size = new System.Drawing.Size(6, 25);
            // 
            // toolAttributes
            // 
            this.toolAttributes.Image = global::ralraRex.UnifiedReferenceBook.Properties.Resources.ini;
            this.toolAttributes.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolAttributes.Margin = new System.Windows.Forms.Padding(0);
            this.toolAttributes.Name = "toolAttribute";
            this.toolAttributes.Size = new System.Drawing.Size(23, 25);
            this.toolAttributes.ToolTipText = "Атрибуты";
            this.toolAttributes.Text = "Атрибуты";
            this.toolAttributes.Click += new System.EventHandler(this.ButtonAttributesClick);
            // 
            // toolAttributeSeparator
            // 
            this.toolAttributeSeparator.Name = "toolAttributeSeparator";
            this.toolAttributeSeparator.Size = new System.Drawing.Size(6, 25);
            // 
            // toolPeriodLabel
            // 
            this.toolPeriodLabel.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.toolPeriodLabel.Name = "toolPeriodLabel";
            this.toolPeriodLabel.Size = new System.Drawing.Size(52, 22);
            this.toolPeriodLabel.Text = "Период:";
            this.toolPeriodLabel.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // toolTopLabel
            // 
            this.toolTopLabel.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.toolTopLabel.Name = "toolTopLabel";
            this.toolTopLabel.Size = new System.Drawing.Size(63, 22);
            this.toolTopLabel.Text = "Выводить:";
            this.toolTopLabel.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // period
            // 
            this.period.DateFrom = new System.DateTime(2014, 10, 29, 14, 26, 2, 372);
            this.period.DateTo = new System.DateTime(2014, 10, 29, 14, 26, 2, 372);
            this.period.Location = new System.Drawing.Point(176, 3);
            this.period.Name = "period";
            this.period.Size = new System.Drawing.Size(224, 22);
            this.period.TabIndex = 0;
            // 
            // chkAll
            // 
            this.chkAll.Checked = false;
            this.chkAll.CheckState = System.Windows.Forms.CheckState.Unchecked;
            this.chkAll.Location = new System.Drawing.Point(400, 3);
            this.chkAll.Name = "chkAll";
            this.chkAll.Size = new System.Drawing.Size(65, 22);
            this.chkAll.TabIndex = 1;
            this.chkAll.Text = "Все /";
            this.chkAll.Margin = new System.Windows.Forms.Padding(0);
            // 
            // nbTop
            // 
            this.nbTop.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nbTop.DecimalPlaces = 0;
            this.nbTop.DecimalSeparator = ',';
            this.nbTop.Location = new System.Drawing.Point(400, 3);
            this.nbTop.Margin = new System.Windows.Forms.Padding(0);
            this.nbTop.MaxLength = 19;
            this.nbTop.Name = "nbTop";
            this.nbTop.Positive = true;
            this.nbTop.Size = new System.Drawing.Size(65, 20);
            this.nbTop.MinimumSize = new System.Drawing.Size(65, 0);
            this.nbTop.TabIndex = 1;
            this.nbTop.Text = "0";
            this.nbTop.ThousandSeparator = ' ';
            this.nbTop.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Integer;
            this.nbTop.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // chkOnlyActive
            // 
            this.chkOnlyActive.Checked = false;
            this.chkOnlyActive.CheckState = System.Windows.Forms.CheckState.Unchecked;
            this.chkOnlyActive.Location = new System.Drawing.Point(400, 3);
            this.chkOnlyActive.Name = "chkOnlyActive";
            this.chkOnlyActive.Size = new System.Drawing.Size(104, 24);
            this.chkOnlyActive.TabIndex = 1;
            this.chkOnlyActive.Text = "Только активные позиции";
            this.chkOnlyActive.Margin = new System.Windows.Forms.Padding(0);
            this.chkOnlyActive.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            // 
            // labelFilter
            // 
            this.labelFilter.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelFilter.Location = new System.Drawing.Point(0, 0);
            this.labelFilter.Name = "labelFilter";
            this.labelFilter.Size = new System.Drawing.Size(796, 15);
            this.labelFilter.TabIndex = 6;
            this.labelFilter.Text = "Поиск";
            this.labelFilter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // filterGrid
            // 
            this.filterGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.filterGrid.HelpVisible = false;
            this.filterGrid.Location = new System.Drawing.Point(0, 15);
            this.filterGrid.Name = "filterGrid";
            this.filterGrid.Size = new System.Drawing.Size(250, 121);
            this.filterGrid.TabIndex = 0;
            this.filterGrid.ToolbarVisible = false;
            // 
            // legendView
            // 
            this.legendView.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.legendView.Location = new System.Drawing.Point(0, 251);
            this.legendView.Name = "legendView";
            this.legendView.Size = new System.Drawing.Size(250, 200);
            this.legendView.TabIndex = 7;
            this.legendView.UseCompatibleStateImageBehavior = false;
            this.legendView.View = System.Windows.Forms.View.Details;
            this.legendView.Columns.Add("Наименование обозначений:");
            this.legendView.Columns[0].Width = 240;
            // 
            // panelFilter
            // 
            this.panelFilter.BackColor = System.Drawing.SystemColors.Control;
            this.panelFilter.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelFilter.Location = new System.Drawing.Point(0, 0);
            this.panelFilter.Name = "panelFilter";
            this.panelFilter.Size = new System.Drawing.Size(250, 121);
            this.panelFilter.MinimumSize = new System.Drawing.Size(100, 0);
            this.panelFilter.Controls.Add(this.filterGrid);
            this.panelFilter.Controls.Add(this.labelFilter);
            this.panelFilter.Controls.Add(this.legendView);
            this.panelFilter.TabIndex = 5;
            // 
            // panelContainer
            // 
            this.panelContainer.AutoScroll = true;
            this.panelContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelContainer.Location = new System.Drawing.Point(0, 170);
            this.panelContainer.Name = "panelContainer";
            // 
            // panelContainer.PanelContainer
            // 
            this.panelContainer.PanelContainer.Controls.Add(this.panelGoods);
            this.panelContainer.PanelContainer.Controls.Add(this.panelBind);
            this.panelContainer.PanelContainer.Controls.Add(this.panelEs);
            this.panelContainer.PanelContainer.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelContainer.PanelContainer.Location = new System.Drawing.Point(250, 0);
            this.panelContainer.PanelContainer.Name = "PanelContainer";
            this.panelContainer.PanelContainer.Size = new System.Drawing.Size(806, 65535);
            this.panelContainer.PanelContainer.TabIndex = 0;
            this.panelContainer.Selected = this.panelGoods;
            this.panelContainer.Size = new System.Drawing.Size(823, 308);
            this.panelContainer.TabIndex = 6;
            // 
            // panelGoods
            // 
            this.panelGoods.Controls.Add(this.goodsGrid);
            this.panelGoods.Controls.Add(this.label1);
            this.panelGoods.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelGoods.Location = new System.Drawing.Point(0, 0);
            this.panelGoods.MinimumSize = new System.Drawing.Size(0, 100);
            this.panelGoods.Name = "panelGoods";
            this.panelGoods.Padding = new System.Windows.Forms.Padding(1, 0, 5, 15);
            this.panelGoods.Size = new System.Drawing.Size(806, 306);
            this.panelGoods.TabIndex = 11;
            // 
            // goodsGrid
            // 
            this.goodsGrid.ColumnCheck = true;
            this.goodsGrid.DataSource = null;
            this.goodsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.goodsGrid.HeaderChecks = null;
            this.goodsGrid.Location = new System.Drawing.Point(5, 15);
            this.goodsGrid.MaxSelectedRowIndex = -1;
            this.goodsGrid.MinSelectedRowIndex = -1;
            this.goodsGrid.Mnemocode = "ES_GOODS_COLLAPSE_NEW";
            this.goodsGrid.Name = "goodsGrid";
            this.goodsGrid.ObjectList = null;
            this.goodsGrid.RowCheck = true;
            this.goodsGrid.SearchingEnabled = true;
            this.goodsGrid.Size = new System.Drawing.Size(796, 276);
            this.goodsGrid.TabIndex = 7;

            this.goodsGrid.DataGridView.ContextMenuStrip = this.popup;
            this.goodsGrid.FieldsNotPrint.AddRange(new string[] { 
                "BARCODE", 
                "ATX", 
                "GOODS_GROUP", 
                "DESCRIBE" });
            // 
            // popup
            // 
            this.popup.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.popupRefresh,
            this.popupCollapse,
            this.popupConfirm,
            this.popupRemove,
            this.popupRemoveSeparator,
            this.popupAttributes});
            this.popup.Name = "popup";
            this.popup.Size = new System.Drawing.Size(194, 120);
            // 
            // popupRefresh
            // 
            this.popupRefresh.Image = global::ralraRex.UnifiedReferenceBook.Properties.Resources.refresh;
            this.popupRefresh.Name = "popupRefresh";
            this.popupRefresh.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F5)));
            this.popupRefresh.Size = new System.Drawing.Size(193, 22);
            this.popupRefresh.Text = "Обновить";
            this.popupRefresh.Click += new System.EventHandler(this.ButtonRefreshClick);
            // 
            // popupCollapse
            // 
            this.popupCollapse.Image = global::ralraRex.UnifiedReferenceBook.Properties.Resources.config;
            this.popupCollapse.Name = "popupCollapse";
            this.popupCollapse.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.L)));
            this.popupCollapse.Size = new System.Drawing.Size(193, 22);
            this.popupCollapse.Text = "Свернуть";
            this.popupCollapse.Click += new System.EventHandler(this.ButtonCollapseClick);
            // 
            // popupConfirm
            // 
            this.popupConfirm.Image = global::ralraRex.UnifiedReferenceBook.Properties.Resources.accept;
            this.popupConfirm.Name = "popupConfirm";
            this.popupConfirm.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Insert)));
            this.popupConfirm.Size = new System.Drawing.Size(193, 22);
            this.popupConfirm.Text = "Подтвердить";
            this.popupConfirm.Click += new System.EventHandler(this.ButtonConfirmClick);
            // 
            // popupRemove
            // 
            this.popupRemove.Image = global::ralraRex.UnifiedReferenceBook.Properties.Resources.delmark;
            this.popupRemove.Name = "popupRemove";
            this.popupRemove.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Delete)));
            this.popupRemove.Size = new System.Drawing.Size(193, 22);
            this.popupRemove.Text = "Удалить";
            this.popupRemove.Click += new System.EventHandler(this.ButtonRemoveClick);
            // 
            // popupRemoveSeparator
            // 
            this.popupRemoveSeparator.Name = "popupRemoveSeparator";
            this.popupRemoveSeparator.Size = new System.Drawing.Size(190, 6);
            // 
            // popupAttributes
            // 
            this.popupAttributes.Image = global::ralraRex.UnifiedReferenceBook.Properties.Resources.ini;
            this.popupAttributes.Name = "popupAttributes";
            this.popupAttributes.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
            this.popupAttributes.Size = new System.Drawing.Size(193, 22);
            this.popupAttributes.Text = "Атрибуты";
            this.popupAttributes.Click += new System.EventHandler(this.ButtonAttributesClick);
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Location = new System.Drawing.Point(5, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(796, 15);
            this.label1.TabIndex = 6;
            this.label1.Text = "Товары аптеки";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelBind
            // 
            this.panelBind.Controls.Add(this.bindGrid);
            this.panelBind.Controls.Add(this.label2);
            this.panelBind.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelBind.Location = new System.Drawing.Point(0, 306);
            this.panelBind.MinimumSize = new System.Drawing.Size(0, 100);
            this.panelBind.Name = "panelBind";
            this.panelBind.Padding = new System.Windows.Forms.Padding(1, 0, 5, 15);
            this.panelBind.Size = new System.Drawing.Size(806, 306);
            this.panelBind.TabIndex = 12;
            // 
            // bindGrid
            // 
            this.bindGrid.ColumnCheck = false;
            this.bindGrid.DataSource = null;
            this.bindGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bindGrid.HeaderChecks = null;
            this.bindGrid.Location = new System.Drawing.Point(5, 15);
            this.bindGrid.MaxSelectedRowIndex = -1;
            this.bindGrid.MinSelectedRowIndex = -1;
            this.bindGrid.Mnemocode = "ES_GOODS_COLLAPSE_NEW";
            this.bindGrid.Name = "bindGrid";
            this.bindGrid.ObjectList = null;
            this.bindGrid.RowCheck = true;
            this.bindGrid.SearchingEnabled = true;
            this.bindGrid.Size = new System.Drawing.Size(796, 276);
            this.bindGrid.TabIndex = 9;

            this.bindGrid.DataGridView.ContextMenuStrip = this.popup;
            this.bindGrid.FieldsNotPrint.AddRange(new string[] { 
                "BARCODE", 
                "ATX", 
                "GOODS_GROUP", 
                "DESCRIBE" });
            // 
            // label2
            // 
            this.label2.Dock = System.Windows.Forms.DockStyle.Top;
            this.label2.Location = new System.Drawing.Point(5, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(796, 15);
            this.label2.TabIndex = 8;
            this.label2.Text = "Товары аптеки, связанные через товар единого справочника";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelEs
            // 
            this.panelEs.Controls.Add(this.esGrid);
            this.panelEs.Controls.Add(this.label3);
            this.panelEs.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelEs.Location = new System.Drawing.Point(0, 612);
            this.panelEs.MinimumSize = new System.Drawing.Size(0, 100);
            this.panelEs.Name = "panelEs";
            this.panelEs.Padding = new System.Windows.Forms.Padding(1, 0, 5, 15);
            this.panelEs.Size = new System.Drawing.Size(806, 308);
            this.panelEs.TabIndex = 11;
            // 
            // esGrid
            // 
            this.esGrid.ColumnCheck = false;
            this.esGrid.DataSource = null;
            this.esGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.esGrid.HeaderChecks = null;
            this.esGrid.Location = new System.Drawing.Point(5, 15);
            this.esGrid.MaxSelectedRowIndex = -1;
            this.esGrid.MinSelectedRowIndex = -1;
            this.esGrid.Mnemocode = "ES_GOODS_COLLAPSE_NEW";
            this.esGrid.Name = "esGrid";
            this.esGrid.ObjectList = null;
            this.esGrid.RowCheck = false;
            this.esGrid.SearchingEnabled = true;
            this.esGrid.Size = new System.Drawing.Size(796, 278);
            this.esGrid.TabIndex = 9;

            this.esGrid.DataGridView.ContextMenuStrip = this.popup;
            this.esGrid.FieldsNotPrint.AddRange(new string[] { 
                "BARCODE", 
                "ATX", 
                "GOODS_GROUP", 
                "DESCRIBE" });
            // 
            // label3
            // 
            this.label3.Dock = System.Windows.Forms.DockStyle.Top;
            this.label3.Location = new System.Drawing.Point(5, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(796, 15);
            this.label3.TabIndex = 8;
            this.label3.Text = "Товары единого справочника";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // EsGoodsCollapseForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(823, 478);
            this.Controls.Add(this.panelContainer);
            this.Controls.Add(this.filterSplitter);
            this.Controls.Add(this.panelFilter);
            this.Controls.Add(this.tools);
            this.MinimumSize = new System.Drawing.Size(635, 505);
            this.Name = "EsGoodsCollapseForm";
            this.ShowInTaskbar = false;
            this.Text = "Свёртка товаров по ЕС";
            this.Shown += new System.EventHandler(this.EsGoodsCollapseFormShown);
            this.Resize += new System.EventHandler(this.EsGoodsCollapseFormResize);
            this.tools.ResumeLayout(false);
            this.tools.PerformLayout();
            this.panelContainer.PanelContainer.ResumeLayout(false);
            this.panelGoods.ResumeLayout(false);
            this.popup.ResumeLayout(false);
            this.panelBind.ResumeLayout(false);
            this.panelEs.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Timer timer;
        private System.Windows.Forms.ToolStrip tools;
        private System.Windows.Forms.Splitter filterSplitter;
        private System.Windows.Forms.ToolStripButton toolRefresh;
        private System.Windows.Forms.ToolStripButton toolCollapse;
        private System.Windows.Forms.ToolStripButton toolConfirm;
        private System.Windows.Forms.ToolStripButton toolRemove;
        private System.Windows.Forms.ToolStripSeparator toolRemoveSeparator;
        private System.Windows.Forms.ToolStripButton toolAttributes;
        private System.Windows.Forms.ToolStripSeparator toolAttributeSeparator;
        private System.Windows.Forms.ToolStripLabel toolPeriodLabel;
        private System.Windows.Forms.ContextMenuStrip popup;
        private System.Windows.Forms.ToolStripMenuItem popupRefresh;
        private System.Windows.Forms.ToolStripMenuItem popupCollapse;
        private System.Windows.Forms.ToolStripMenuItem popupConfirm;
        private System.Windows.Forms.ToolStripMenuItem popupRemove;
        private System.Windows.Forms.ToolStripSeparator popupRemoveSeparator;
        private System.Windows.Forms.ToolStripMenuItem popupAttributes;
        private System.Windows.Forms.Label labelFilter;
        private System.Windows.Forms.Panel panelFilter;
        private System.Windows.Forms.ListView legendView;
        private System.Windows.Forms.PropertyGrid filterGrid;
        private CommonEx.Controls.ralraRexNumericBox nbTop;
        private System.Windows.Forms.CheckBox chkAll;
        private MetaData.Client.UCPeriod period;
        private HorizontalTileContainer panelContainer;
        private System.Windows.Forms.Panel panelGoods;
        private Controls.TableEditorCollapse goodsGrid;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panelBind;
        private Controls.TableEditorCollapse bindGrid;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panelEs;
        private Controls.TableEditorCollapse esGrid;
        private System.Windows.Forms.ToolStripLabel toolTopLabel;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox chkOnlyActive;
    }
}

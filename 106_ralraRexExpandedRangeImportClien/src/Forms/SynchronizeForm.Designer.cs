namespace ralraRex.ExpandedRangeImport.Client.Forms
{
    partial class SynchronizeForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.ToolStrip tools;
        private System.Windows.Forms.Panel panelTabs;
        private System.Windows.Forms.TabControl tabs;
        private System.Windows.Forms.TabPage pageAtc;
        private System.Windows.Forms.TabPage pageInn;
        private ralraRex.CommonEx.Bind.UCPanelTitle panelOuterGrid;
        private ralraRex.MetaData.Core.MetaGe.TableEditorControl outerGrid;
        private System.Windows.Forms.StatusStrip status;
        private System.Windows.Forms.Panel panelFilterOuter;
        private System.Windows.Forms.Splitter splitter;
        private ralraRex.CommonEx.Bind.UCPanelTitle panelInnerGrid;
        private System.Windows.Forms.Panel panelFilterInner;
        private System.Windows.Forms.ToolStripButton toolRefresh;
        private System.Windows.Forms.ToolStripButton toolBind;
        private System.Windows.Forms.ToolStripButton toolUnbind;
        private ralraRex.MetaData.Core.MetaGe.TableEditorControl innerGrid;
        private ralraRex.ExpandedRangeImport.Client.Controls.InnOuterFilterUserControl innOuterFilterUserControl;
        private ralraRex.ExpandedRangeImport.Client.Controls.AtcOuterFilterUserControl atcOuterFilterUserControl;
        private ralraRex.ExpandedRangeImport.Client.Controls.InnInnerFilterUserControl innInnerFilterUserControl;
        private ralraRex.ExpandedRangeImport.Client.Controls.AtcInnerFilterUserControl atcInnerFilterUserControl;
        private System.Windows.Forms.Timer timer;
        private System.Windows.Forms.ToolStripStatusLabel statusText;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SynchronizeForm));
            this.tools = new System.Windows.Forms.ToolStrip();
            this.toolRefresh = new System.Windows.Forms.ToolStripButton();
            this.toolBind = new System.Windows.Forms.ToolStripButton();
            this.toolUnbind = new System.Windows.Forms.ToolStripButton();
            this.panelTabs = new System.Windows.Forms.Panel();
            this.tabs = new System.Windows.Forms.TabControl();
            this.pageAtc = new System.Windows.Forms.TabPage();
            this.pageInn = new System.Windows.Forms.TabPage();
            this.panelOuterGrid = new ralraRex.CommonEx.Bind.UCPanelTitle();
            this.outerGrid = new ralraRex.MetaData.Core.MetaGe.TableEditorControl();
            this.status = new System.Windows.Forms.StatusStrip();
            this.panelFilterOuter = new System.Windows.Forms.Panel();
            this.innOuterFilterUserControl = new ralraRex.ExpandedRangeImport.Client.Controls.InnOuterFilterUserControl();
            this.atcOuterFilterUserControl = new ralraRex.ExpandedRangeImport.Client.Controls.AtcOuterFilterUserControl();
            this.splitter = new System.Windows.Forms.Splitter();
            this.panelInnerGrid = new ralraRex.CommonEx.Bind.UCPanelTitle();
            this.innerGrid = new ralraRex.MetaData.Core.MetaGe.TableEditorControl();
            this.panelFilterInner = new System.Windows.Forms.Panel();
            this.innInnerFilterUserControl = new ralraRex.ExpandedRangeImport.Client.Controls.InnInnerFilterUserControl();
            this.atcInnerFilterUserControl = new ralraRex.ExpandedRangeImport.Client.Controls.AtcInnerFilterUserControl();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.statusText = new System.Windows.Forms.ToolStripStatusLabel();
            this.tools.SuspendLayout();
            this.panelTabs.SuspendLayout();
            this.tabs.SuspendLayout();
            this.panelOuterGrid.SuspendLayout();
            this.status.SuspendLayout();
            this.panelFilterOuter.SuspendLayout();
            this.panelInnerGrid.SuspendLayout();
            this.panelFilterInner.SuspendLayout();
            this.SuspendLayout();
            // 
            // tools
            // 
            this.tools.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolRefresh,
            this.toolBind,
            this.toolUnbind});
            this.tools.Location = new System.Drawing.Point(0, 0);
            this.tools.Name = "tools";
            this.tools.Size = new System.Drawing.Size(592, 25);
            this.tools.TabIndex = 8;
            this.tools.Text = "toolStrip1";
            // 
            // toolRefresh
            // 
            this.toolRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolRefresh.Image = ((System.Drawing.Image)(resources.GetObject("toolRefresh.Image")));
            this.toolRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolRefresh.Name = "toolRefresh";
            this.toolRefresh.Size = new System.Drawing.Size(61, 22);
            this.toolRefresh.Text = "Обновить";
            this.toolRefresh.Click += new System.EventHandler(this.ToolRefresh_Click);
            // 
            // toolBind
            // 
            this.toolBind.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolBind.Image = ((System.Drawing.Image)(resources.GetObject("toolBind.Image")));
            this.toolBind.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolBind.Name = "toolBind";
            this.toolBind.Size = new System.Drawing.Size(65, 22);
            this.toolBind.Text = "Привязать";
            this.toolBind.Click += new System.EventHandler(this.ToolBind_Click);
            // 
            // toolUnbind
            // 
            this.toolUnbind.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolUnbind.Image = ((System.Drawing.Image)(resources.GetObject("toolUnbind.Image")));
            this.toolUnbind.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolUnbind.Name = "toolUnbind";
            this.toolUnbind.Size = new System.Drawing.Size(60, 22);
            this.toolUnbind.Text = "Отвязать";
            this.toolUnbind.Click += new System.EventHandler(this.ToolUnbind_Click);
            // 
            // panelTabs
            // 
            this.panelTabs.Controls.Add(this.tabs);
            this.panelTabs.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTabs.Location = new System.Drawing.Point(0, 25);
            this.panelTabs.Name = "panelTabs";
            this.panelTabs.Size = new System.Drawing.Size(592, 25);
            this.panelTabs.TabIndex = 9;
            // 
            // tabs
            // 
            this.tabs.Controls.Add(this.pageAtc);
            this.tabs.Controls.Add(this.pageInn);
            this.tabs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabs.Location = new System.Drawing.Point(0, 0);
            this.tabs.Name = "tabs";
            this.tabs.SelectedIndex = 0;
            this.tabs.Size = new System.Drawing.Size(592, 25);
            this.tabs.TabIndex = 0;
            this.tabs.SelectedIndexChanged += new System.EventHandler(this.Tabs_SelectedIndexChanged);
            // 
            // pageAtc
            // 
            this.pageAtc.Location = new System.Drawing.Point(4, 22);
            this.pageAtc.Name = "pageAtc";
            this.pageAtc.Padding = new System.Windows.Forms.Padding(3);
            this.pageAtc.Size = new System.Drawing.Size(584, 0);
            this.pageAtc.TabIndex = 0;
            this.pageAtc.Text = "АТХ";
            this.pageAtc.UseVisualStyleBackColor = true;
            // 
            // pageInn
            // 
            this.pageInn.Location = new System.Drawing.Point(4, 22);
            this.pageInn.Name = "pageInn";
            this.pageInn.Padding = new System.Windows.Forms.Padding(3);
            this.pageInn.Size = new System.Drawing.Size(584, -1);
            this.pageInn.TabIndex = 1;
            this.pageInn.Text = "Действ. в-ва";
            this.pageInn.UseVisualStyleBackColor = true;
            // 
            // panelOuterGrid
            // 
            this.panelOuterGrid.Controls.Add(this.outerGrid);
            this.panelOuterGrid.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelOuterGrid.Location = new System.Drawing.Point(0, 80);
            this.panelOuterGrid.Name = "panelOuterGrid";
            this.panelOuterGrid.Padding = new System.Windows.Forms.Padding(1, 19, 1, 1);
            this.panelOuterGrid.Size = new System.Drawing.Size(592, 150);
            this.panelOuterGrid.TabIndex = 10;
            this.panelOuterGrid.TitleVisible = true;
            // 
            // outerGrid
            // 
            this.outerGrid.DataSource = null;
            this.outerGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.outerGrid.Location = new System.Drawing.Point(1, 19);
            this.outerGrid.Mnemocode = "SYNCHRONIZE_EXT_DCT_ATC_ROW";
            this.outerGrid.Name = "outerGrid";
            this.outerGrid.ObjectList = null;
            this.outerGrid.SearchingEnabled = true;
            this.outerGrid.Size = new System.Drawing.Size(590, 130);
            this.outerGrid.TabIndex = 2;
            // 
            // status
            // 
            this.status.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusText});
            this.status.Location = new System.Drawing.Point(0, 431);
            this.status.Name = "status";
            this.status.Size = new System.Drawing.Size(592, 22);
            this.status.TabIndex = 11;
            this.status.Text = "statusStrip1";
            // 
            // panelFilterOuter
            // 
            this.panelFilterOuter.Controls.Add(this.innOuterFilterUserControl);
            this.panelFilterOuter.Controls.Add(this.atcOuterFilterUserControl);
            this.panelFilterOuter.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelFilterOuter.Location = new System.Drawing.Point(0, 50);
            this.panelFilterOuter.Name = "panelFilterOuter";
            this.panelFilterOuter.Size = new System.Drawing.Size(592, 30);
            this.panelFilterOuter.TabIndex = 12;
            // 
            // innOuterFilterUserControl
            // 
            this.innOuterFilterUserControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.innOuterFilterUserControl.Location = new System.Drawing.Point(0, 0);
            this.innOuterFilterUserControl.Name = "innOuterFilterUserControl";
            this.innOuterFilterUserControl.Size = new System.Drawing.Size(592, 30);
            this.innOuterFilterUserControl.TabIndex = 1;
            this.innOuterFilterUserControl.Visible = false;
            this.innOuterFilterUserControl.RefreshData += new System.EventHandler(this.InnOuterFilterUserControl_RefreshData);
            // 
            // atcOuterFilterUserControl
            // 
            this.atcOuterFilterUserControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.atcOuterFilterUserControl.Location = new System.Drawing.Point(0, 0);
            this.atcOuterFilterUserControl.Name = "atcOuterFilterUserControl";
            this.atcOuterFilterUserControl.Size = new System.Drawing.Size(592, 30);
            this.atcOuterFilterUserControl.TabIndex = 0;
            this.atcOuterFilterUserControl.Visible = false;
            this.atcOuterFilterUserControl.RefreshData += new System.EventHandler(this.AtcOuterFilterUserControl_RefreshData);
            // 
            // splitter
            // 
            this.splitter.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter.Location = new System.Drawing.Point(0, 230);
            this.splitter.Name = "splitter";
            this.splitter.Size = new System.Drawing.Size(592, 3);
            this.splitter.TabIndex = 13;
            this.splitter.TabStop = false;
            // 
            // panelInnerGrid
            // 
            this.panelInnerGrid.Controls.Add(this.innerGrid);
            this.panelInnerGrid.Controls.Add(this.panelFilterInner);
            this.panelInnerGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelInnerGrid.Location = new System.Drawing.Point(0, 233);
            this.panelInnerGrid.Name = "panelInnerGrid";
            this.panelInnerGrid.Padding = new System.Windows.Forms.Padding(1, 19, 1, 1);
            this.panelInnerGrid.Size = new System.Drawing.Size(592, 198);
            this.panelInnerGrid.TabIndex = 14;
            this.panelInnerGrid.TitleVisible = true;
            // 
            // innerGrid
            // 
            this.innerGrid.DataSource = null;
            this.innerGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.innerGrid.Location = new System.Drawing.Point(1, 49);
            this.innerGrid.Mnemocode = "SYNCHRONIZE_ATS_CLASSIFIER";
            this.innerGrid.Name = "innerGrid";
            this.innerGrid.ObjectList = null;
            this.innerGrid.SearchingEnabled = true;
            this.innerGrid.Size = new System.Drawing.Size(590, 148);
            this.innerGrid.TabIndex = 14;
            // 
            // panelFilterInner
            // 
            this.panelFilterInner.Controls.Add(this.innInnerFilterUserControl);
            this.panelFilterInner.Controls.Add(this.atcInnerFilterUserControl);
            this.panelFilterInner.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelFilterInner.Location = new System.Drawing.Point(1, 19);
            this.panelFilterInner.Name = "panelFilterInner";
            this.panelFilterInner.Size = new System.Drawing.Size(590, 30);
            this.panelFilterInner.TabIndex = 13;
            // 
            // innInnerFilterUserControl
            // 
            this.innInnerFilterUserControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.innInnerFilterUserControl.Location = new System.Drawing.Point(0, 0);
            this.innInnerFilterUserControl.Name = "innInnerFilterUserControl";
            this.innInnerFilterUserControl.Size = new System.Drawing.Size(590, 30);
            this.innInnerFilterUserControl.TabIndex = 1;
            this.innInnerFilterUserControl.Visible = false;
            this.innInnerFilterUserControl.RefreshData += new System.EventHandler(this.InnInnerFilterUserControl_RefreshData);
            // 
            // atcInnerFilterUserControl
            // 
            this.atcInnerFilterUserControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.atcInnerFilterUserControl.Location = new System.Drawing.Point(0, 0);
            this.atcInnerFilterUserControl.Name = "atcInnerFilterUserControl";
            this.atcInnerFilterUserControl.Size = new System.Drawing.Size(590, 30);
            this.atcInnerFilterUserControl.TabIndex = 0;
            this.atcInnerFilterUserControl.Visible = false;
            this.atcInnerFilterUserControl.RefreshData += new System.EventHandler(this.AtcInnerFilterUserControl_RefreshData);
            // 
            // timer
            // 
            this.timer.Tick += new System.EventHandler(this.Timer_Tick);
            // 
            // statusText
            // 
            this.statusText.Name = "statusText";
            this.statusText.Size = new System.Drawing.Size(577, 17);
            this.statusText.Spring = true;
            this.statusText.Text = "Загружено 0/0";
            this.statusText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // SynchronizeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(592, 453);
            this.Controls.Add(this.panelInnerGrid);
            this.Controls.Add(this.splitter);
            this.Controls.Add(this.status);
            this.Controls.Add(this.panelOuterGrid);
            this.Controls.Add(this.panelFilterOuter);
            this.Controls.Add(this.panelTabs);
            this.Controls.Add(this.tools);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(600, 480);
            this.Name = "SynchronizeForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Синхронизация внешних справочников";
            this.tools.ResumeLayout(false);
            this.tools.PerformLayout();
            this.panelTabs.ResumeLayout(false);
            this.tabs.ResumeLayout(false);
            this.panelOuterGrid.ResumeLayout(false);
            this.status.ResumeLayout(false);
            this.status.PerformLayout();
            this.panelFilterOuter.ResumeLayout(false);
            this.panelInnerGrid.ResumeLayout(false);
            this.panelFilterInner.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}

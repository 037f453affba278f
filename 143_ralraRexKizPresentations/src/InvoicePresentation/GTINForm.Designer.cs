using System.Windows.Forms;
using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.Kiz.Presentations.InvoicePresentation
{
    partial class GTINForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected ToolStrip toolBar;
        protected ToolStripButton toolDelete;
        protected ToolStripButton toolClear;
        protected StatusStrip statusBar;
        protected ToolStripStatusLabel labelSave;
        protected ToolStripStatusLabel labelCancel;
        protected Label labelInfo;
        protected Panel panelBoxBorder;
        protected Panel panelBody;
        protected Label labelMessage;
        protected PictureBox pictureError;
        protected Panel panelCaption;
        protected Label labelCaption;
        protected PictureBox pictureClose;
        protected TabControl tabKiz;
        protected TabPage gtinPage;
        protected TabPage ssccPage;
        protected TableEditorControl gtinGrid;
        protected TableEditorControl ssccGrid;
        protected Label labelGoods;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GTINForm));
            this.toolBar = new System.Windows.Forms.ToolStrip();
            this.toolDelete = new System.Windows.Forms.ToolStripButton();
            this.toolClear = new System.Windows.Forms.ToolStripButton();
            this.statusBar = new System.Windows.Forms.StatusStrip();
            this.labelSave = new System.Windows.Forms.ToolStripStatusLabel();
            this.labelCancel = new System.Windows.Forms.ToolStripStatusLabel();
            this.labelInfo = new System.Windows.Forms.Label();
            this.panelBoxBorder = new System.Windows.Forms.Panel();
            this.panelBody = new System.Windows.Forms.Panel();
            this.labelMessage = new System.Windows.Forms.Label();
            this.pictureError = new System.Windows.Forms.PictureBox();
            this.panelCaption = new System.Windows.Forms.Panel();
            this.labelCaption = new System.Windows.Forms.Label();
            this.pictureClose = new System.Windows.Forms.PictureBox();
            this.tabKiz = new System.Windows.Forms.TabControl();
            this.gtinPage = new System.Windows.Forms.TabPage();
            this.gtinGrid = new ralraRex.MetaData.Core.MetaGe.TableEditorControl();
            this.ssccPage = new System.Windows.Forms.TabPage();
            this.ssccGrid = new ralraRex.MetaData.Core.MetaGe.TableEditorControl();
            this.labelGoods = new System.Windows.Forms.Label();
            this.toolBar.SuspendLayout();
            this.statusBar.SuspendLayout();
            this.panelBoxBorder.SuspendLayout();
            this.panelBody.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureError)).BeginInit();
            this.panelCaption.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureClose)).BeginInit();
            this.tabKiz.SuspendLayout();
            this.gtinPage.SuspendLayout();
            this.ssccPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolBar
            // 
            this.toolBar.GripMargin = new System.Windows.Forms.Padding(0);
            this.toolBar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolDelete,
            this.toolClear});
            this.toolBar.Location = new System.Drawing.Point(0, 0);
            this.toolBar.Name = "toolBar";
            this.toolBar.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolBar.Size = new System.Drawing.Size(734, 25);
            this.toolBar.TabIndex = 1;
            this.toolBar.Text = "toolBar";
            // 
            // toolDelete
            // 
            this.toolDelete.Image = ((System.Drawing.Image)(resources.GetObject("toolDelete.Image")));
            this.toolDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolDelete.Name = "toolDelete";
            this.toolDelete.Size = new System.Drawing.Size(71, 22);
            this.toolDelete.Text = "Удалить";
            // 
            // toolClear
            // 
            this.toolClear.Image = ((System.Drawing.Image)(resources.GetObject("toolClear.Image")));
            this.toolClear.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolClear.Name = "toolClear";
            this.toolClear.Size = new System.Drawing.Size(79, 22);
            this.toolClear.Text = "Очистить";
            // 
            // statusBar
            // 
            this.statusBar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(115)))), ((int)(((byte)(70)))));
            this.statusBar.GripMargin = new System.Windows.Forms.Padding(0);
            this.statusBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.labelSave,
            this.labelCancel});
            this.statusBar.Location = new System.Drawing.Point(0, 339);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(734, 22);
            this.statusBar.SizingGrip = false;
            this.statusBar.TabIndex = 2;
            this.statusBar.Text = "statusBar";
            // 
            // labelSave
            // 
            this.labelSave.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelSave.ForeColor = System.Drawing.Color.White;
            this.labelSave.Name = "labelSave";
            this.labelSave.Size = new System.Drawing.Size(171, 17);
            this.labelSave.Text = "F6 - СОХРАНИТЬ И ЗАКРЫТЬ";
            // 
            // labelCancel
            // 
            this.labelCancel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelCancel.ForeColor = System.Drawing.Color.White;
            this.labelCancel.Name = "labelCancel";
            this.labelCancel.Size = new System.Drawing.Size(199, 17);
            this.labelCancel.Text = "ESC - ЗАКРЫТЬ БЕЗ СОХРАНЕНИЯ";
            // 
            // labelInfo
            // 
            this.labelInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelInfo.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.labelInfo.Location = new System.Drawing.Point(0, 25);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Size = new System.Drawing.Size(734, 25);
            this.labelInfo.TabIndex = 3;
            this.labelInfo.Text = "СКАНИРУЙТЕ СЮДА";
            this.labelInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelBoxBorder
            // 
            this.panelBoxBorder.BackColor = System.Drawing.SystemColors.Highlight;
            this.panelBoxBorder.Controls.Add(this.panelBody);
            this.panelBoxBorder.Location = new System.Drawing.Point(43, 98);
            this.panelBoxBorder.Name = "panelBoxBorder";
            this.panelBoxBorder.Padding = new System.Windows.Forms.Padding(1);
            this.panelBoxBorder.Size = new System.Drawing.Size(200, 100);
            this.panelBoxBorder.TabIndex = 5;
            // 
            // panelBody
            // 
            this.panelBody.BackColor = System.Drawing.SystemColors.Control;
            this.panelBody.Controls.Add(this.labelMessage);
            this.panelBody.Controls.Add(this.pictureError);
            this.panelBody.Controls.Add(this.panelCaption);
            this.panelBody.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelBody.Location = new System.Drawing.Point(1, 1);
            this.panelBody.Name = "panelBody";
            this.panelBody.Size = new System.Drawing.Size(198, 98);
            this.panelBody.TabIndex = 0;
            // 
            // labelMessage
            // 
            this.labelMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelMessage.Location = new System.Drawing.Point(73, 25);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Padding = new System.Windows.Forms.Padding(0, 0, 0, 15);
            this.labelMessage.Size = new System.Drawing.Size(125, 73);
            this.labelMessage.TabIndex = 2;
            this.labelMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pictureError
            // 
            this.pictureError.Dock = System.Windows.Forms.DockStyle.Left;
            this.pictureError.Location = new System.Drawing.Point(0, 25);
            this.pictureError.Name = "pictureError";
            this.pictureError.Padding = new System.Windows.Forms.Padding(0, 0, 0, 15);
            this.pictureError.Size = new System.Drawing.Size(73, 73);
            this.pictureError.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureError.TabIndex = 1;
            this.pictureError.TabStop = false;
            // 
            // panelCaption
            // 
            this.panelCaption.Controls.Add(this.labelCaption);
            this.panelCaption.Controls.Add(this.pictureClose);
            this.panelCaption.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelCaption.Location = new System.Drawing.Point(0, 0);
            this.panelCaption.Name = "panelCaption";
            this.panelCaption.Size = new System.Drawing.Size(198, 25);
            this.panelCaption.TabIndex = 0;
            // 
            // labelCaption
            // 
            this.labelCaption.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelCaption.Location = new System.Drawing.Point(0, 0);
            this.labelCaption.Name = "labelCaption";
            this.labelCaption.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.labelCaption.Size = new System.Drawing.Size(173, 25);
            this.labelCaption.TabIndex = 3;
            this.labelCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pictureClose
            // 
            this.pictureClose.Dock = System.Windows.Forms.DockStyle.Right;
            this.pictureClose.Image = ((System.Drawing.Image)(resources.GetObject("pictureClose.Image")));
            this.pictureClose.InitialImage = null;
            this.pictureClose.Location = new System.Drawing.Point(173, 0);
            this.pictureClose.Name = "pictureClose";
            this.pictureClose.Size = new System.Drawing.Size(25, 25);
            this.pictureClose.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureClose.TabIndex = 2;
            this.pictureClose.TabStop = false;
            this.pictureClose.Click += new System.EventHandler(this.PictureCloseClick);
            // 
            // tabKiz
            // 
            this.tabKiz.Controls.Add(this.gtinPage);
            this.tabKiz.Controls.Add(this.ssccPage);
            this.tabKiz.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabKiz.Location = new System.Drawing.Point(0, 75);
            this.tabKiz.Margin = new System.Windows.Forms.Padding(0);
            this.tabKiz.Name = "tabKiz";
            this.tabKiz.Padding = new System.Drawing.Point(0, 0);
            this.tabKiz.SelectedIndex = 0;
            this.tabKiz.Size = new System.Drawing.Size(734, 264);
            this.tabKiz.TabIndex = 7;
            // 
            // gtinPage
            // 
            this.gtinPage.Controls.Add(this.gtinGrid);
            this.gtinPage.Location = new System.Drawing.Point(4, 22);
            this.gtinPage.Margin = new System.Windows.Forms.Padding(0);
            this.gtinPage.Name = "gtinPage";
            this.gtinPage.Size = new System.Drawing.Size(726, 238);
            this.gtinPage.TabIndex = 0;
            this.gtinPage.Text = "КИЗ";
            this.gtinPage.UseVisualStyleBackColor = true;
            // 
            // gtinGrid
            // 
            this.gtinGrid.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.gtinGrid.DataSource = null;
            this.gtinGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gtinGrid.DoNotUseCustomRowHeader = false;
            this.gtinGrid.Location = new System.Drawing.Point(0, 0);
            this.gtinGrid.Mnemocode = "KIZ_ADD";
            this.gtinGrid.Name = "gtinGrid";
            this.gtinGrid.ObjectList = null;
            this.gtinGrid.SearchingEnabled = true;
            this.gtinGrid.Size = new System.Drawing.Size(726, 238);
            this.gtinGrid.SupportsSorting = true;
            this.gtinGrid.TabIndex = 4;
            // 
            // ssccPage
            // 
            this.ssccPage.Controls.Add(this.ssccGrid);
            this.ssccPage.Location = new System.Drawing.Point(4, 22);
            this.ssccPage.Margin = new System.Windows.Forms.Padding(0);
            this.ssccPage.Name = "ssccPage";
            this.ssccPage.Size = new System.Drawing.Size(676, 138);
            this.ssccPage.TabIndex = 1;
            this.ssccPage.Text = "Короб";
            this.ssccPage.UseVisualStyleBackColor = true;
            // 
            // ssccGrid
            // 
            this.ssccGrid.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.ssccGrid.DataSource = null;
            this.ssccGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ssccGrid.DoNotUseCustomRowHeader = false;
            this.ssccGrid.Location = new System.Drawing.Point(0, 0);
            this.ssccGrid.Mnemocode = "KIZ_SSCC";
            this.ssccGrid.Name = "ssccGrid";
            this.ssccGrid.ObjectList = null;
            this.ssccGrid.SearchingEnabled = true;
            this.ssccGrid.Size = new System.Drawing.Size(676, 138);
            this.ssccGrid.SupportsSorting = true;
            this.ssccGrid.TabIndex = 5;
            // 
            // labelGoods
            // 
            this.labelGoods.AutoEllipsis = true;
            this.labelGoods.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelGoods.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelGoods.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.labelGoods.Location = new System.Drawing.Point(0, 50);
            this.labelGoods.Name = "labelGoods";
            this.labelGoods.Size = new System.Drawing.Size(734, 25);
            this.labelGoods.TabIndex = 8;
            this.labelGoods.Text = "ТОВАР";
            this.labelGoods.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // GTINForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(734, 361);
            this.Controls.Add(this.panelBoxBorder);
            this.Controls.Add(this.tabKiz);
            this.Controls.Add(this.labelGoods);
            this.Controls.Add(this.labelInfo);
            this.Controls.Add(this.statusBar);
            this.Controls.Add(this.toolBar);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimizeBox = false;
            this.Name = "GTINForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Контрольные (идентификационные) знаки";
            this.toolBar.ResumeLayout(false);
            this.toolBar.PerformLayout();
            this.statusBar.ResumeLayout(false);
            this.statusBar.PerformLayout();
            this.panelBoxBorder.ResumeLayout(false);
            this.panelBody.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureError)).EndInit();
            this.panelCaption.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureClose)).EndInit();
            this.tabKiz.ResumeLayout(false);
            this.gtinPage.ResumeLayout(false);
            this.ssccPage.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}

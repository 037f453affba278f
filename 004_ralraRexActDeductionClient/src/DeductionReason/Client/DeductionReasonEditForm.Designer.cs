namespace ralraRex.ActDeduction.Client.DeductionReason.Client
{
    partial class DeductionReasonEditForm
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
            if (disposing && components != null)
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeductionReasonEditForm));
            this.scMain = new System.Windows.Forms.SplitContainer();
            this.tvStoreTypes = new System.Windows.Forms.TreeView();
            this.label1 = new System.Windows.Forms.Label();
            this.scDeductionReason = new System.Windows.Forms.SplitContainer();
            this.tecReasons = new ralraRex.MetaData.Core.MetaGe.TableEditorControl();
            this.tsReasons = new System.Windows.Forms.ToolStrip();
            this.tsbAdd = new System.Windows.Forms.ToolStripButton();
            this.tsbEdit = new System.Windows.Forms.ToolStripButton();
            this.tsbDel = new System.Windows.Forms.ToolStripButton();
            this.tsbRestore = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbShowDel = new System.Windows.Forms.ToolStripButton();
            this.ucGoodsKinds = new ralraRex.MetaData.Client.UCPluginMultiSelect();
            ((System.ComponentModel.ISupportInitialize)(this.scMain)).BeginInit();
            this.scMain.Panel1.SuspendLayout();
            this.scMain.Panel2.SuspendLayout();
            this.scMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scDeductionReason)).BeginInit();
            this.scDeductionReason.Panel1.SuspendLayout();
            this.scDeductionReason.Panel2.SuspendLayout();
            this.scDeductionReason.SuspendLayout();
            this.tsReasons.SuspendLayout();
            this.SuspendLayout();
            // 
            // scMain
            // 
            this.scMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scMain.Location = new System.Drawing.Point(0, 0);
            this.scMain.Margin = new System.Windows.Forms.Padding(4);
            this.scMain.Name = "scMain";
            // 
            // scMain.Panel1
            // 
            this.scMain.Panel1.Controls.Add(this.tvStoreTypes);
            this.scMain.Panel1.Controls.Add(this.label1);
            // 
            // scMain.Panel2
            // 
            this.scMain.Panel2.Controls.Add(this.scDeductionReason);
            this.scMain.Size = new System.Drawing.Size(649, 433);
            this.scMain.SplitterDistance = 215;
            this.scMain.SplitterWidth = 5;
            this.scMain.TabIndex = 0;
            // 
            // tvStoreTypes
            // 
            this.tvStoreTypes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvStoreTypes.FullRowSelect = true;
            this.tvStoreTypes.HideSelection = false;
            this.tvStoreTypes.Location = new System.Drawing.Point(0, 17);
            this.tvStoreTypes.Margin = new System.Windows.Forms.Padding(4);
            this.tvStoreTypes.Name = "tvStoreTypes";
            this.tvStoreTypes.ShowNodeToolTips = true;
            this.tvStoreTypes.ShowPlusMinus = false;
            this.tvStoreTypes.Size = new System.Drawing.Size(215, 416);
            this.tvStoreTypes.TabIndex = 1;
            this.tvStoreTypes.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvStoreTypes_BeforeSelect);
            this.tvStoreTypes.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvStoreTypes_AfterSelect);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 17);
            this.label1.TabIndex = 0;
            this.label1.Text = "Типы складов";
            // 
            // scDeductionReason
            // 
            this.scDeductionReason.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scDeductionReason.Location = new System.Drawing.Point(0, 0);
            this.scDeductionReason.Margin = new System.Windows.Forms.Padding(4);
            this.scDeductionReason.Name = "scDeductionReason";
            this.scDeductionReason.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // scDeductionReason.Panel1
            // 
            this.scDeductionReason.Panel1.Controls.Add(this.tecReasons);
            this.scDeductionReason.Panel1.Controls.Add(this.tsReasons);
            // 
            // scDeductionReason.Panel2
            // 
            this.scDeductionReason.Panel2.Controls.Add(this.ucGoodsKinds);
            this.scDeductionReason.Size = new System.Drawing.Size(429, 433);
            this.scDeductionReason.SplitterDistance = 237;
            this.scDeductionReason.SplitterWidth = 5;
            this.scDeductionReason.TabIndex = 0;
            // 
            // tecReasons
            // 
            this.tecReasons.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.tecReasons.DataSource = null;
            this.tecReasons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tecReasons.Location = new System.Drawing.Point(0, 27);
            this.tecReasons.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.tecReasons.Mnemocode = "DEDUCTION_REASON_GRID";
            this.tecReasons.Name = "tecReasons";
            this.tecReasons.ObjectList = null;
            this.tecReasons.SearchingEnabled = true;
            this.tecReasons.Size = new System.Drawing.Size(429, 210);
            this.tecReasons.TabIndex = 0;
            // 
            // tsReasons
            // 
            this.tsReasons.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbAdd,
            this.tsbEdit,
            this.tsbDel,
            this.tsbRestore,
            this.toolStripSeparator1,
            this.tsbShowDel});
            this.tsReasons.Location = new System.Drawing.Point(0, 0);
            this.tsReasons.Name = "tsReasons";
            this.tsReasons.Size = new System.Drawing.Size(429, 27);
            this.tsReasons.TabIndex = 1;
            this.tsReasons.Text = "toolStrip1";
            // 
            // tsbAdd
            // 
            this.tsbAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbAdd.Image = ((System.Drawing.Image)(resources.GetObject("tsbAdd.Image")));
            this.tsbAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAdd.Name = "tsbAdd";
            this.tsbAdd.Size = new System.Drawing.Size(23, 24);
            this.tsbAdd.Text = "Добавить";
            this.tsbAdd.Click += new System.EventHandler(this.tsbAdd_Click);
            // 
            // tsbEdit
            // 
            this.tsbEdit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbEdit.Image = ((System.Drawing.Image)(resources.GetObject("tsbEdit.Image")));
            this.tsbEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbEdit.Name = "tsbEdit";
            this.tsbEdit.Size = new System.Drawing.Size(23, 24);
            this.tsbEdit.Text = "Изменить";
            this.tsbEdit.Click += new System.EventHandler(this.tsbEdit_Click);
            // 
            // tsbDel
            // 
            this.tsbDel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbDel.Image = ((System.Drawing.Image)(resources.GetObject("tsbDel.Image")));
            this.tsbDel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbDel.Name = "tsbDel";
            this.tsbDel.Size = new System.Drawing.Size(23, 24);
            this.tsbDel.Text = "Удалить";
            this.tsbDel.Click += new System.EventHandler(this.tsbDel_Click);
            // 
            // tsbRestore
            // 
            this.tsbRestore.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbRestore.Image = global::ralraRex.ActDeduction.Client.Properties.Resources.Извлечь_из_корзины_16x16;
            this.tsbRestore.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbRestore.Name = "tsbRestore";
            this.tsbRestore.Size = new System.Drawing.Size(23, 24);
            this.tsbRestore.Text = "Восстановить";
            this.tsbRestore.Click += new System.EventHandler(this.tsbRestore_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 27);
            // 
            // tsbShowDel
            // 
            this.tsbShowDel.CheckOnClick = true;
            this.tsbShowDel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbShowDel.Image = ((System.Drawing.Image)(resources.GetObject("tsbShowDel.Image")));
            this.tsbShowDel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbShowDel.Name = "tsbShowDel";
            this.tsbShowDel.Size = new System.Drawing.Size(176, 24);
            this.tsbShowDel.Text = "Показывать удаленные";
            this.tsbShowDel.Click += new System.EventHandler(this.tsbShowDel_Click);
            // 
            // ucGoodsKinds
            // 
            this.ucGoodsKinds.AllowSaveState = false;
            this.ucGoodsKinds.Caption = "Виды номенклатуры";
            this.ucGoodsKinds.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucGoodsKinds.Location = new System.Drawing.Point(0, 0);
            this.ucGoodsKinds.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.ucGoodsKinds.Mnemocode = "GOODS_KIND";
            this.ucGoodsKinds.MultiSelect = true;
            this.ucGoodsKinds.Name = "ucGoodsKinds";
            this.ucGoodsKinds.Pinnable = false;
            this.ucGoodsKinds.Size = new System.Drawing.Size(429, 191);
            this.ucGoodsKinds.TabIndex = 0;
            this.ucGoodsKinds.ValuesListChangedNew += new ralraRex.MetaData.Client.ValuesListChangedEventHandler(this.ucGoodsKinds_ValuesListChangedNew);
            // 
            // DeductionReasonEditForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(649, 433);
            this.Controls.Add(this.scMain);
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "DeductionReasonEditForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Причины списания";
            this.Load += new System.EventHandler(this.DeductionReasonEditForm_Load);
            this.scMain.Panel1.ResumeLayout(false);
            this.scMain.Panel1.PerformLayout();
            this.scMain.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.scMain)).EndInit();
            this.scMain.ResumeLayout(false);
            this.scDeductionReason.Panel1.ResumeLayout(false);
            this.scDeductionReason.Panel1.PerformLayout();
            this.scDeductionReason.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.scDeductionReason)).EndInit();
            this.scDeductionReason.ResumeLayout(false);
            this.tsReasons.ResumeLayout(false);
            this.tsReasons.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer scMain;
        private System.Windows.Forms.TreeView tvStoreTypes;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.SplitContainer scDeductionReason;
        private ralraRex.MetaData.Core.MetaGe.TableEditorControl tecReasons;
        private ralraRex.MetaData.Client.UCPluginMultiSelect ucGoodsKinds;
        private System.Windows.Forms.ToolStrip tsReasons;
        private System.Windows.Forms.ToolStripButton tsbAdd;
        private System.Windows.Forms.ToolStripButton tsbEdit;
        private System.Windows.Forms.ToolStripButton tsbDel;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tsbShowDel;
        private System.Windows.Forms.ToolStripButton tsbRestore;
    }
}

namespace ralraRex.Dictionary.Client.Goods.GoodsGroup
{
    partial class UserGroupForm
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
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tSBAdd = new System.Windows.Forms.ToolStripButton();
            this.tSBEdit = new System.Windows.Forms.ToolStripButton();
            this.tSBRemove = new System.Windows.Forms.ToolStripButton();
            this.tSBRefresh = new System.Windows.Forms.ToolStripButton();
            this.treeControl = new ralraRex.MetaData.Client.Component.ContractorGroupTreeControl();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tSBAdd,
            this.tSBEdit,
            this.tSBRemove,
            this.tSBRefresh});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(320, 25);
            this.toolStrip1.TabIndex = 2;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tSBAdd
            // 
            this.tSBAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tSBAdd.Image = global::ralraRex.Dictionary.Client.Properties.Resources.Добавить_16x16;
            this.tSBAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tSBAdd.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.tSBAdd.Name = "tSBAdd";
            this.tSBAdd.Size = new System.Drawing.Size(23, 22);
            this.tSBAdd.Text = "Добавить";
            this.tSBAdd.Click += new System.EventHandler(this.tSBAdd_Click);
            // 
            // tSBEdit
            // 
            this.tSBEdit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tSBEdit.Image = global::ralraRex.Dictionary.Client.Properties.Resources.folder_16x16;
            this.tSBEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tSBEdit.Name = "tSBEdit";
            this.tSBEdit.Size = new System.Drawing.Size(23, 22);
            this.tSBEdit.Text = "Изменить";
            this.tSBEdit.Click += new System.EventHandler(this.tSBEdit_Click);
            // 
            // tSBRemove
            // 
            this.tSBRemove.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tSBRemove.Image = global::ralraRex.Dictionary.Client.Properties.Resources.Убрать_16x16;
            this.tSBRemove.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tSBRemove.Name = "tSBRemove";
            this.tSBRemove.Size = new System.Drawing.Size(23, 22);
            this.tSBRemove.Text = "Удалить";
            this.tSBRemove.Click += new System.EventHandler(this.tSBRemove_Click);
            // 
            // tSBRefresh
            // 
            this.tSBRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tSBRefresh.Image = global::ralraRex.Dictionary.Client.Properties.Resources.Обновить_16x16;
            this.tSBRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tSBRefresh.Name = "tSBRefresh";
            this.tSBRefresh.Size = new System.Drawing.Size(23, 22);
            this.tSBRefresh.Text = "toolStripButton1";
            this.tSBRefresh.ToolTipText = "Обновить";
            this.tSBRefresh.Click += new System.EventHandler(this.tSBRefresh_Click);
            // 
            // treeControl
            // 
            this.treeControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeControl.Location = new System.Drawing.Point(0, 25);
            this.treeControl.Name = "treeControl";
            this.treeControl.Size = new System.Drawing.Size(320, 248);
            this.treeControl.TabIndex = 1;
            this.treeControl.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeControl_DragDrop);
            this.treeControl.DragEnter += new System.Windows.Forms.DragEventHandler(this.treeControl_DragEnter);
            // 
            // UserGroupForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(320, 273);
            this.Controls.Add(this.treeControl);
            this.Controls.Add(this.toolStrip1);
            this.Name = "UserGroupForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Пользовательские группы";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private ralraRex.MetaData.Client.Component.ContractorGroupTreeControl treeControl;
        private System.Windows.Forms.ToolStripButton tSBAdd;
        private System.Windows.Forms.ToolStripButton tSBEdit;
        private System.Windows.Forms.ToolStripButton tSBRemove;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tSBRefresh;
    }
}

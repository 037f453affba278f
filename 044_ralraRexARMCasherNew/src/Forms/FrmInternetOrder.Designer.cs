namespace ralraRex.ARMCasherNew.Forms
{
    partial class FrmInternetOrder
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        private ralraRex.ARMCasherNew.Controls.ARMTableEditorControl gridItems;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripLabel lbDocNumber;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripLabel lbDate;
        private System.Windows.Forms.ToolStripLabel lbCustomerName;
        private System.Windows.Forms.ToolStripLabel lbCustomerPhone;
        private System.Windows.Forms.ToolStripLabel lbCustomerEMail;
        private ralraRex.ARMCommon.Controls.ARMLabel armLabel2;
        private ralraRex.ARMCommon.Controls.ARMLabel armLabel1;
        private ralraRex.Controls.NewControls.ralraRexButtonEdit tbSelectLot;
        private ralraRex.Controls.NewControls.ralraRexButtonEdit tbComment;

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
            this.panel1 = new System.Windows.Forms.Panel();
            this.armLabel2 = new ralraRex.ARMCommon.Controls.ARMLabel();
            this.armLabel1 = new ralraRex.ARMCommon.Controls.ARMLabel();
            this.tbSelectLot = new ralraRex.Controls.NewControls.ralraRexButtonEdit(this.components);
            this.tbComment = new ralraRex.Controls.NewControls.ralraRexButtonEdit(this.components);
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.lbDocNumber = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.lbDate = new System.Windows.Forms.ToolStripLabel();
            this.lbCustomerName = new System.Windows.Forms.ToolStripLabel();
            this.lbCustomerPhone = new System.Windows.Forms.ToolStripLabel();
            this.lbCustomerEMail = new System.Windows.Forms.ToolStripLabel();
            this.gridItems = new ralraRex.ARMCasherNew.Controls.ARMTableEditorControl();
            this.panel1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.armLabel2);
            this.panel1.Controls.Add(this.armLabel1);
            this.panel1.Controls.Add(this.tbSelectLot);
            this.panel1.Controls.Add(this.tbComment);
            this.panel1.Controls.Add(this.toolStrip1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(869, 84);
            this.panel1.TabIndex = 0;
            // 
            // armLabel2
            // 
            this.armLabel2.AutoSize = true;
            this.armLabel2.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.armLabel2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.armLabel2.Location = new System.Drawing.Point(12, 56);
            this.armLabel2.Name = "armLabel2";
            this.armLabel2.Size = new System.Drawing.Size(111, 16);
            this.armLabel2.TabIndex = 9;
            this.armLabel2.Text = "Подбор товара:";
            // 
            // armLabel1
            // 
            this.armLabel1.AutoSize = true;
            this.armLabel1.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.armLabel1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.armLabel1.Location = new System.Drawing.Point(12, 29);
            this.armLabel1.Name = "armLabel1";
            this.armLabel1.Size = new System.Drawing.Size(100, 16);
            this.armLabel1.TabIndex = 8;
            this.armLabel1.Text = "Комментарий:";
            // 
            // tbSelectLot
            // 
            this.tbSelectLot.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSelectLot.BackColor = System.Drawing.SystemColors.Window;
            this.tbSelectLot.Button.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.tbSelectLot.Button.Dock = System.Windows.Forms.DockStyle.Right;
            this.tbSelectLot.Button.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.tbSelectLot.Button.Location = new System.Drawing.Point(704, 0);
            this.tbSelectLot.Button.Name = "internalBtn";
            this.tbSelectLot.Button.Size = new System.Drawing.Size(17, 16);
            this.tbSelectLot.Button.TabIndex = 0;
            this.tbSelectLot.Button.TabStop = false;
            this.tbSelectLot.Button.Text = "...";
            this.tbSelectLot.Button.UseCompatibleTextRendering = true;
            this.tbSelectLot.ButtonShortcut = System.Windows.Forms.Keys.None;
            this.tbSelectLot.DataMember = null;
            this.tbSelectLot.EnterMoveNextControl = true;
            this.tbSelectLot.LastSearchString = "";
            this.tbSelectLot.Location = new System.Drawing.Point(132, 55);
            this.tbSelectLot.Name = "tbSelectLot";
            this.tbSelectLot.NumericOnly = false;
            this.tbSelectLot.SetFromTemplate = false;
            this.tbSelectLot.Size = new System.Drawing.Size(725, 20);
            this.tbSelectLot.TabIndex = 7;
            this.tbSelectLot.Value = "";
            // 
            // tbComment
            // 
            this.tbComment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tbComment.BackColor = System.Drawing.SystemColors.Window;
            this.tbComment.Button.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.tbComment.Button.Dock = System.Windows.Forms.DockStyle.Right;
            this.tbComment.Button.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.tbComment.Button.Location = new System.Drawing.Point(718, 0);
            this.tbComment.Button.Name = "internalBtn";
            this.tbComment.Button.Size = new System.Drawing.Size(17, 16);
            this.tbComment.Button.TabIndex = 0;
            this.tbComment.Button.TabStop = false;
            this.tbComment.Button.Text = "...";
            this.tbComment.Button.UseCompatibleTextRendering = true;
            this.tbComment.ButtonShortcut = System.Windows.Forms.Keys.None;
            this.tbComment.DataMember = null;
            this.tbComment.EnterMoveNextControl = true;
            this.tbComment.LastSearchString = "";
            this.tbComment.Location = new System.Drawing.Point(118, 29);
            this.tbComment.Name = "tbComment";
            this.tbComment.NumericOnly = false;
            this.tbComment.SetFromTemplate = false;
            this.tbComment.Size = new System.Drawing.Size(739, 20);
            this.tbComment.TabIndex = 6;
            this.tbComment.Value = "";
            // 
            // toolStrip1
            // 
            this.toolStrip1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.lbDocNumber,
            this.toolStripLabel2,
            this.lbDate,
            this.lbCustomerName,
            this.lbCustomerPhone,
            this.lbCustomerEMail});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(869, 25);
            this.toolStrip1.TabIndex = 5;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(64, 22);
            this.toolStripLabel1.Text = "Заказ №";
            // 
            // lbDocNumber
            // 
            this.lbDocNumber.Name = "lbDocNumber";
            this.lbDocNumber.Size = new System.Drawing.Size(53, 22);
            this.lbDocNumber.Text = "XXXXX";
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(22, 22);
            this.toolStripLabel2.Text = "от";
            // 
            // lbDate
            // 
            this.lbDate.Name = "lbDate";
            this.lbDate.Size = new System.Drawing.Size(72, 22);
            this.lbDate.Text = "05.05.2015";
            // 
            // lbCustomerName
            // 
            this.lbCustomerName.Name = "lbCustomerName";
            this.lbCustomerName.Size = new System.Drawing.Size(99, 22);
            this.lbCustomerName.Text = "Имя Фамилия";
            // 
            // lbCustomerPhone
            // 
            this.lbCustomerPhone.Name = "lbCustomerPhone";
            this.lbCustomerPhone.Size = new System.Drawing.Size(137, 22);
            this.lbCustomerPhone.Text = "+ 7 (XXX) XXX XXXX";
            // 
            // lbCustomerEMail
            // 
            this.lbCustomerEMail.Name = "lbCustomerEMail";
            this.lbCustomerEMail.Size = new System.Drawing.Size(116, 22);
            this.lbCustomerEMail.Text = "mail@example.com";
            // 
            // gridItems
            // 
            this.gridItems.ApplyMarginSortByDefault = false;
            this.gridItems.ColumnHeaderCharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.gridItems.DataSource = null;
            this.gridItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridItems.DoNotUseCustomRowHeader = true;
            this.gridItems.Location = new System.Drawing.Point(0, 84);
            this.gridItems.Mnemocode = "INTERNET_ORDER_ITEM";
            this.gridItems.Name = "gridItems";
            this.gridItems.ObjectList = null;
            this.gridItems.SearchingEnabled = false;
            this.gridItems.Size = new System.Drawing.Size(869, 356);
            this.gridItems.SupportsSorting = true;
            this.gridItems.TabIndex = 1;
            // 
            // FrmInternetOrder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(869, 483);
            this.Controls.Add(this.gridItems);
            this.Controls.Add(this.panel1);
            this.Name = "FrmInternetOrder";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Интернет-заказ";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmInternetOrder_FormClosed);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.Controls.SetChildIndex(this.gridItems, 0);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

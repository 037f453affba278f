using System.Windows.Forms;
using ralraRex.MetaData.Core;

namespace ralraRex.Movement.Client
{
    partial class MovementItemEditForm
    {
        private void InitializeComponent()
        {
            label1 = new System.Windows.Forms.Label();
            pBottom = new System.Windows.Forms.Panel();
            bOK = new System.Windows.Forms.Button();
            bCancel = new System.Windows.Forms.Button();
            editAuctionOrder = new ralraRex.Auction.Controls.UCAuctionOrderSelect();
            pBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(12, 15);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(47, 13);
            label1.TabIndex = 158;
            label1.Text = "Заявка:";
            // 
            // pBottom
            // 
            pBottom.Controls.Add(this.bOK);
            pBottom.Controls.Add(this.bCancel);
            pBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            pBottom.Location = new System.Drawing.Point(0, 44);
            pBottom.Name = "pBottom";
            pBottom.Padding = new System.Windows.Forms.Padding(3);
            pBottom.Size = new System.Drawing.Size(522, 29);
            pBottom.TabIndex = 159;
            // 
            // bOK
            // 
            bOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            bOK.Dock = System.Windows.Forms.DockStyle.Right;
            bOK.Location = new System.Drawing.Point(369, 3);
            bOK.Name = "bOK";
            bOK.Size = new System.Drawing.Size(75, 23);
            bOK.TabIndex = 0;
            bOK.Text = "OK";
            bOK.UseVisualStyleBackColor = true;
            // 
            // bCancel
            // 
            bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            bCancel.Dock = System.Windows.Forms.DockStyle.Right;
            bCancel.Location = new System.Drawing.Point(444, 3);
            bCancel.Name = "bCancel";
            bCancel.Size = new System.Drawing.Size(75, 23);
            bCancel.TabIndex = 2;
            bCancel.Text = "Отмена";
            bCancel.UseVisualStyleBackColor = true;
            // 
            // editAuctionOrder
            // 
            editAuctionOrder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            editAuctionOrder.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.Full;
            editAuctionOrder.FocusAfterSelectEntity = true;
            editAuctionOrder.Id = ((long)(0));
            editAuctionOrder.Location = new System.Drawing.Point(65, 12);
            editAuctionOrder.Name = "editAuctionOrder";
            editAuctionOrder.Size = new System.Drawing.Size(444, 20);
            editAuctionOrder.SupplierId = ((long)(0));
            editAuctionOrder.TabIndex = 160;
            editAuctionOrder.UseEnterToOpenPlugin = true;
            editAuctionOrder.UseSpaceToOpenPlugin = true;
            // 
            // MovementItemEditForm
            // 
            this.AcceptButton = this.bOK;
            this.CancelButton = this.bCancel;
            this.ClientSize = new System.Drawing.Size(522, 73);
            this.Controls.Add(this.editAuctionOrder);
            this.Controls.Add(pBottom);
            this.Controls.Add(label1);
            this.Name = "MovementItemEditForm";
            this.Text = "Редактирование строки перемещения товара";
            pBottom.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private Label label1;
        protected Panel pBottom;
        protected Button bOK;
        private ralraRex.Auction.Controls.UCAuctionOrderSelect editAuctionOrder;
        protected Button bCancel;
    }
}

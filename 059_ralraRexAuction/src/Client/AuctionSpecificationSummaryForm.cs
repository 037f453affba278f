using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.Auction.BusinessObjects;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.Controls.NewControls;

namespace ralraRex.Auction.Client
{
    /// <summary>
    /// Dialog for one line of the specification summary: the chosen bid is shown, the user sets
    /// the quantity and the comment.
    /// </summary>
    public class AuctionSpecificationSummaryForm : BaseForm, IBaseFormMethods
    {
        private IContainer components = null;
        private Label labelBid;
        private ralraRexNumericEdit editQuantity;
        private TextBox editComment;

        public AuctionSpecificationSummaryForm()
        {
            InitializeComponent();
        }

        #region IBaseFormMethods Members

        public void Control2Object(IBusinessObject editObject)
        {
            var obj = (AUCTION_SPECIFICATION_SUMMARY)editObject;
            obj.BID_QUANTITY = (int)editQuantity.Value;
            obj.SPECIFICATION_COMMENT = editComment.Text;
        }

        public string DocumentType
        {
            get { return "Сводная спецификация"; }
        }

        public void Object2Control(IBusinessObject editObject)
        {
            var obj = (AUCTION_SPECIFICATION_SUMMARY)editObject;
            labelBid.Text = string.Format("{0}\n{1} ({2})\n{3}: {4}",
                obj.DESCRIPTION_EX, obj.GOODS_TRADE_NAME, obj.GOODS_PRODUCER_INFO, obj.BID_SUPPLIER_NAME, obj.BID_PRICE);
            editQuantity.Value = obj.BID_QUANTITY;
            editComment.Text = obj.SPECIFICATION_COMMENT;
        }

        /// <summary>
        /// A line opened read-only can't be changed: quantity and comment are locked.
        /// </summary>
        public void SetControlsState(bool canModify)
        {
            editQuantity.Enabled = editComment.Enabled = canModify;
        }

        public bool ValidateObject(IBusinessObject editObject)
        {
            // Objects or controllers of other types pass validation.
            return !(_controller is AuctionSpecificationSummaryController) ||
                   !(editObject is AUCTION_SPECIFICATION_SUMMARY) ||
                   ((AuctionSpecificationSummaryController)_controller).ValidateObject(
                       (AUCTION_SPECIFICATION_SUMMARY)editObject);
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            labelBid = new Label();
            editQuantity = new ralraRexNumericEdit(components);
            editQuantity.Maximum = 999999;
            editComment = new TextBox();
            editComment.Multiline = true;
            pBottom.SuspendLayout();
            SuspendLayout();
            labelBid.Location = new Point(12, 9);
            labelBid.Size = new Size(455, 52);
            Controls.Add(labelBid);
            AddRow("Количество:", editQuantity, 68, 20);
            AddRow("Комментарий:", editComment, 94, 60);
            bOK.Location = new Point(326, 3);
            bCancel.Location = new Point(401, 3);
            bSave.Location = new Point(251, 3);
            bPrev.Location = new Point(83, 3);
            bNext.Location = new Point(167, 3);
            pBottom.Location = new Point(0, 164);
            pBottom.Size = new Size(479, 29);
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(479, 193);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "AuctionSpecificationSummaryForm";
            Text = "Сводная спецификация";
            Controls.SetChildIndex(pBottom, 0);
            pBottom.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        private void AddRow(string caption, Control edit, int y, int height)
        {
            var label = new Label();
            label.AutoSize = true;
            label.Location = new Point(12, y + 3);
            label.Text = caption;
            edit.Location = new Point(110, y);
            edit.Size = new Size(357, height);
            Controls.Add(label);
            Controls.Add(edit);
        }
    }
}

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.Auction.BusinessObjects;
using ralraRex.Auction.Controls;

namespace ralraRex.Auction.Client
{
    /// <summary>
    /// The suppliers' bids for one goods line of a tender, one AuctionBidControl a bid. The user
    /// adds bids and removes them with the control's cross; ToList gives the bids left.
    /// </summary>
    public class AuctionBidForm : Form
    {
        private readonly FlowLayoutPanel panelBids;
        private readonly Button bAdd;
        private readonly Button bOK;
        private readonly Button bCancel;

        /// <param name="bids">the bids shown</param>
        /// <param name="allowAdd">whether the user may add bids</param>
        public AuctionBidForm(List<AUCTION_BID> bids, bool allowAdd)
        {
            panelBids = new FlowLayoutPanel();
            bAdd = new Button();
            bOK = new Button();
            bCancel = new Button();
            SuspendLayout();
            panelBids.AutoScroll = true;
            panelBids.FlowDirection = FlowDirection.TopDown;
            panelBids.WrapContents = false;
            panelBids.Location = new Point(0, 0);
            panelBids.Size = new Size(720, 240);
            panelBids.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            bAdd.Location = new Point(12, 250);
            bAdd.Size = new Size(100, 23);
            bAdd.Text = "Добавить";
            bAdd.Visible = allowAdd;
            bAdd.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            bAdd.Click += (s, e) => AddBid(new AUCTION_BID { ID_AUCTION_GOODS = DefaultAuctionGoodsId }).SetPriceFocus();
            bOK.DialogResult = DialogResult.OK;
            bOK.Location = new Point(552, 250);
            bOK.Size = new Size(75, 23);
            bOK.Text = "OK";
            bOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            bCancel.DialogResult = DialogResult.Cancel;
            bCancel.Location = new Point(633, 250);
            bCancel.Size = new Size(75, 23);
            bCancel.Text = "Отмена";
            bCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            CancelButton = bCancel;
            ClientSize = new Size(720, 283);
            Controls.AddRange(new Control[] { panelBids, bAdd, bOK, bCancel });
            StartPosition = FormStartPosition.CenterParent;
            Text = "Предложения поставщиков";
            foreach (AUCTION_BID bid in bids)
                AddBid(bid);
            ResumeLayout(false);
        }

        /// <summary>
        /// The goods line a bid added in the form belongs to.
        /// </summary>
        public long DefaultAuctionGoodsId { get; set; }

        /// <summary>
        /// The bids left in the form, in their order.
        /// </summary>
        public List<AUCTION_BID> ToList()
        {
            var result = new List<AUCTION_BID>();
            foreach (Control control in panelBids.Controls)
                result.Add(((AuctionBidControl)control).Bid);
            return result;
        }

        private AuctionBidControl AddBid(AUCTION_BID bid)
        {
            var control = new AuctionBidControl(bid);
            control.Remove += (s, e) =>
            {
                panelBids.Controls.Remove((Control)s);
                ((Control)s).Dispose();
            };
            panelBids.Controls.Add(control);
            return control;
        }
    }
}

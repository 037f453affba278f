/*
 * Banner control for a goods-of-the-day offer. Object2Control fills the labels from a
 * BANNER_GOODS_DAY and stores it, and a click anywhere on the control raises ClickEvent.
 */
using System;
using System.Windows.Forms;
using ralraRex.ARMBusinessLogic;

namespace ralraRex.ARMCasherNew.Controls
{
    public partial class BannerGoodsDay : UserControl
    {
        public event EventHandler ClickEvent;

        public BannerGoodsDay()
        {
            InitializeComponent();
        }

        public void Object2Control(BANNER_GOODS_DAY bgd)
        {
            BANNER_GOODS_DAY = bgd;
            labelSlogan.Text = bgd.MESSAGE;
            labelName.Text = bgd.NAME;
            labelPrice.Text = string.Format("{0:F2} руб", bgd.PRICE);
            // The sold quantity is truncated to whole units, so 2.7 shows as "2 шт".
            labelSaledToDay.Text = string.Format("{0} шт", (int)bgd.QUANTITY_SALE_TODAY);
            labelSaleNecessary.Text = string.Format("{0} шт", bgd.QUANTITY_PLAN_PROVISOR);
            labelBonus.Text = string.Format("{0:F2} баллов", bgd.BONUS_PROVISOR);
            // A zero bonus hides both the value and its caption.
            labelBonus.Visible = bgd.BONUS_PROVISOR != 0;
            labelControlBonus.Visible = labelBonus.Visible;
        }

        private void BannerGoodsDay_Click(object sender, EventArgs e)
        {
            // Passes the banner, not the clicked label, as sender.
            if (ClickEvent != null)
                ClickEvent(this, e);
        }
    }
}

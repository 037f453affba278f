/*
 * Shows one promotion tile: goods name, price and an optional bonus strip over a background
 * picture that depends on item type and mouse hover. Object2Control fills the labels from a
 * PROMOTION_ITEM, sizes the bonus strip and picks the background. Clicks on the inner panels and
 * labels are raised as BannerClickedEvent with the stored item and type. GetPanelBonusScale and
 * SetHeightPanelBonusMain carry the bonus strip's height ratio from one tile to another.
 */
using DevExpress.XtraEditors;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMCasherNew.Properties;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.ARMCasherNew.Controls
{
    public partial class UCPromotionItem : UserControl
    {
        /// <summary>
        /// Set by Object2Control and sent with BannerClickedEvent; it stays null until then, and
        /// SetBackgroundImage treats null as the blue default.
        /// </summary>
        public PROMOTION_ITEM PromotionItem { get; set; }
        public Promotion.EType Type { get; set; }

        private const int heightPanelBonusMain = 47;

        public event View.BannerPromotionClickedEventHandler BannerClickedEvent;

        public UCPromotionItem()
        {
            InitializeComponent();
        }

        public UCPromotionItem(float scaleHeight)
            : this()
        {
            // A value of 0 keeps the designer fonts and docking; any other value multiplies font
            // sizes, e.g. 9.75pt at 1.5 becomes Math.Round(14.625) = 15pt.
            if (scaleHeight != 0)
            {
                this.Font = new Font(this.Font.FontFamily, (float)Math.Round(this.Font.SizeInPoints * scaleHeight));
                this.SetControlsFont(this.Controls, scaleHeight);

                // Docking is reassigned after the font change, and panelBonusChild is docked to
                // Top here although the designer gives it a fixed location.
                this.panelBonusMain.Dock = DockStyle.Bottom;
                this.panelGoods.Dock = DockStyle.Fill;
                this.panelBonusChild.Dock = DockStyle.Top;
                this.labelControlPrice.Dock = DockStyle.Bottom;
                this.labelControlName.Dock = DockStyle.Fill;
                this.labelControlBonus.Dock = DockStyle.Fill;
            }
        }

        public void SetHeightPanelBonusMain(float panelBonusScale)
        {
            // Truncates, e.g. 200 × (47/122 ≈ 0.385) gives 77; Object2Control sets the height to
            // 47 or 0, so a ratio applied before that call is lost.
            panelBonusMain.Height = (int)(this.Height * panelBonusScale);
        }

        private void SetControlsFont(Control.ControlCollection controls, float scaleFont)
        {
            foreach (Control cont in controls)
            {
                // Recurses depth first, rounding each scaled size to whole points.
                cont.Font = new Font(cont.Font.FontFamily, (float)Math.Round(cont.Font.SizeInPoints * scaleFont));

                if (cont.Controls.Count > 0)
                    SetControlsFont(cont.Controls, scaleFont);
            }
        }        

        public void Object2Control(PROMOTION_ITEM pi, Promotion.EType type)
        {
            PromotionItem = pi;
            Type = type;

            labelControlName.Text = string.Format("{0}", pi.StockDetail.GOODS_NAME);
            // F2 gives two decimals in the current culture, e.g. 123.5 shows as 123.50 followed by
            // the letter р.
            labelControlPrice.Text = string.Format("{0:F2}р", pi.StockDetail.LOT_PRICE_VAT);
            if (pi.StockDetail.PROFIT != null)
            {
                panelBonusMain.Height = UCPromotionItem.heightPanelBonusMain;
                labelControlBonus.Text = string.Format("БОНУС {0}р", pi.StockDetail.PROFIT.GetBonusPurse(pi.StockDetail.ID_GOODS_GLOBAL, 1));
            }
            else
            {
                // A zero-height strip hides the bonus and leaves the Fill-docked goods panel the
                // whole tile.
                panelBonusMain.Height = 0;
            }

            this.SetBackgroundImage();
        }

        private void Banner_Click(object sender, EventArgs e)
        {
            BannerClicked();
        }

        private void BannerClicked()
        {
            // The null check allows clicks with no subscribers; the args carry a null item if
            // Object2Control never ran.
            if (this.BannerClickedEvent != null)
                this.BannerClickedEvent(this, new View.BannerPromotionClickedEventArgs(this.PromotionItem, Type));
        }

        private void panelBonusMain_MouseEnter(object sender, EventArgs e)
        {
            SetBackgroundImage(true);
        }

        private void panelBonusMain_MouseLeave(object sender, EventArgs e)
        {
            SetBackgroundImage();
        }

        private void labelControlName_MouseEnter(object sender, EventArgs e)
        {
            SetBackgroundImage(true);
        }

        private void labelControlName_MouseLeave(object sender, EventArgs e)
        {
            SetBackgroundImage();
        }

        private void labelControlPrice_MouseEnter(object sender, EventArgs e)
        {
            SetBackgroundImage(true);
        }

        private void labelControlPrice_MouseLeave(object sender, EventArgs e)
        {
            SetBackgroundImage();
        }

        private void panelBonusChild_MouseEnter(object sender, EventArgs e)
        {
            SetBackgroundImage(true);
        }

        private void panelBonusChild_MouseLeave(object sender, EventArgs e)
        {
            SetBackgroundImage();
        }

        private void labelControlBonus_MouseEnter(object sender, EventArgs e)
        {
            SetBackgroundImage(true);
        }

        private void labelControlBonus_MouseLeave(object sender, EventArgs e)
        {
            SetBackgroundImage();
        }

        public float GetPanelBonusScale()
        {
            // Ratio of strip to tile height, e.g. 47/122 ≈ 0.385, in the form
            // SetHeightPanelBonusMain takes.
            return (float)this.panelBonusMain.Height / (float)this.Height;
        }

        /// <summary>
        /// Hover wins; otherwise All gives blue, Personally orange and a null item blue, while any
        /// other Type2 keeps the current image, a green one included.
        /// </summary>
        private void SetBackgroundImage(bool controlFocused = false)
        {
            if (controlFocused)
                this.BackgroundImage = Properties.Resources.BannerPromotionGreen;
            else
            {
                if (PromotionItem != null)
                {
                    switch (PromotionItem.Type2)
                    {
                        case PROMOTION_ITEM.EType2.All:
                            this.BackgroundImage = Properties.Resources.BannerPromotionBlue;
                            break;
                        case PROMOTION_ITEM.EType2.Personally:
                            this.BackgroundImage = Properties.Resources.BannerPromotionOrange;
                            break;
                    }
                }
                else
                    this.BackgroundImage = Properties.Resources.BannerPromotionBlue;
            }
        }
    }
}

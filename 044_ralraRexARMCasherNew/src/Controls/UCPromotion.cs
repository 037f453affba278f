/*
 * Shows a selected promotion's addition and substitute items as banners in two stacked flow
 * panels, each under its own header panel and key-phrase panel. A caller first passes the
 * promotion and the available banner area to IsDisplayBanners or SetCountBanners. These measure
 * the layout with a probe UCPromotionItem and store how many additions and substitutes fit.
 * PromotionSelected later builds the banners from those stored counts. On three scale and
 * screen-size pairs the panels and fonts are shrunk once to fit the area, and banner clicks are
 * forwarded through BannerClickedEvent with the current promotion as sender.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMCasherNew.View;
using ralraRex.ARMUtils;

namespace ralraRex.ARMCasherNew.Controls
{
    public partial class UCPromotion : UserControl
    {
        public const int WidthOrigin = 360;

        /// <summary>
        /// Banner counts chosen by the private SetCountBanners and read by PromotionSelected. Both
        /// stay 0 until a count pass runs, and while both are 0 no banners are built.
        /// </summary>
        private int countTakeAdditions;
        private int countTakeSubstitutes;
        /// <summary>
        /// Last banner area passed to SetCountBanners; the one-time rescale reads the height.
        /// </summary>
        private float heightBannerArea;
        private float widthBannerArea;
        /// <summary>
        /// Items taken for display on the last count pass or rebuild, cut to the counts above.
        /// </summary>
        private IEnumerable<PROMOTION_ITEM> additions;
        private IEnumerable<PROMOTION_ITEM> substitutes;
        /// <summary>
        /// Ratio of banner area height to HeightOrigin, passed to every UCPromotionItem. It stays 0
        /// until the one-time rescale computes it, so the first count pass measures with 0.
        /// </summary>
        private float scaleHeight;
        /// <summary>
        /// Set on the first rescale, so panel heights and fonts are shrunk at most once per control
        /// instance even when SetCountBanners runs again.
        /// </summary>
        private bool isScaled;
        /// <summary>
        /// Taken from a fresh UCPromotionItem and applied to every banner through
        /// SetHeightPanelBonusMain.
        /// </summary>
        private float panelBonusScale;
        /// <summary>
        /// Each panel's height as a fraction of GetHeight, fixed from the designer sizes at
        /// construction; SetHeightPanels multiplies them by a target height.
        /// </summary>
        private float panelHeaderAdditionScale;
        private float panelKeyPhraseAdditionScale;
        private float flowLayoutPanelAdditionScale;
        private float panelHeaderSubstituteScale;
        private float panelKeyPhraseSubstituteScale;
        private float flowLayoutPanelSubstituteScale;
        private Graphics graphics;
        private float scale;

        /// <summary>
        /// Promotion shown by the last PromotionSelected; it is also the sender of forwarded banner
        /// clicks.
        /// </summary>
        public Promotion SelectedPromotion { get; set; }

        public event BannerPromotionClickedEventHandler BannerClickedEvent;

        /// <summary>
        /// Total layout height measured by the private SetCountBanners, less one banner row when
        /// fewer than three additions are taken; the rescale divides the banner area height by it.
        /// </summary>
        public int HeightOrigin { get; set; }

        /// <summary>
        /// SetScalePanels must run after InitializeComponent because it reads the designer heights.
        /// The scaling factor is rounded to two decimals so the exact comparisons with 1, 1.25 and
        /// 1.5 below can match.
        /// </summary>
        public UCPromotion()
        {
            InitializeComponent();
            SetScalePanels();
            scale = (float)Math.Round((double)UtilsArm.GetScalingFactor(), 2);
            graphics = CreateGraphics();
        }

        /// <summary>
        /// Rebuilds this control's font at the scaled size, in pixel units, then scales every
        /// nested control's font by the same factor.
        /// </summary>
        private void SetControlsFont(float scaleFont)
        {
            Font = new Font(Font.FontFamily, Font.SizeInPoints * scaleFont, GraphicsUnit.Pixel);
            SetControlsFont(Controls, scaleFont);
        }

        /// <summary>
        /// The addition flow panel is counted as a second substitute panel because SetHeightPanels
        /// gives both the same height. With designer sizes this is 25+65+25+65+2×130 = 440, so the
        /// heights SetHeightPanels assigns add up to its target height.
        /// </summary>
        private int GetHeight()
        {
            return panelHeaderAdditions.Height + panelKeyPhraseAdditions.Height + panelHeaderSubstitutes.Height +
                panelKeyPhraseSubstitutes.Height + 2 * flowLayoutPanelSubstitute.Height;
        }

        /// <summary>
        /// With the designer sizes, for example, each header gets 25/440 ≈ 0.057 and the substitute
        /// panel gets 130/440 ≈ 0.295.
        /// </summary>
        private void SetScalePanels()
        {
            UCPromotionItem item = new UCPromotionItem();
            panelBonusScale = item.GetPanelBonusScale();
            int height = GetHeight();
            panelHeaderAdditionScale = (float)panelHeaderAdditions.Height / height;
            panelKeyPhraseAdditionScale = (float)panelKeyPhraseAdditions.Height / height;
            flowLayoutPanelAdditionScale = (float)flowLayoutPanelAddition.Height / height;
            panelHeaderSubstituteScale = (float)panelHeaderSubstitutes.Height / height;
            panelKeyPhraseSubstituteScale = (float)panelKeyPhraseSubstitutes.Height / height;
            flowLayoutPanelSubstituteScale = (float)flowLayoutPanelSubstitute.Height / height;
        }

        /// <summary>
        /// Splits height among the panels by the stored fractions; the addition panel copies the
        /// substitute panel's height instead of using its own fraction. For example, 880 gives
        /// headers 50, key phrases 130 and both flow panels 260; int truncation can leave the sum a
        /// few pixels short.
        /// </summary>
        private void SetHeightPanels(bool allowScale, float height)
        {
            panelHeaderAdditions.Height = (int)(height * panelHeaderAdditionScale);
            panelKeyPhraseAdditions.Height = (int)(height * panelKeyPhraseAdditionScale);
            panelHeaderSubstitutes.Height = (int)(height * panelHeaderSubstituteScale);
            panelKeyPhraseSubstitutes.Height = (int)(height * panelKeyPhraseSubstituteScale);
            flowLayoutPanelSubstitute.Height = (int)(height * flowLayoutPanelSubstituteScale);
            flowLayoutPanelAddition.Height = flowLayoutPanelSubstitute.Height;
        }

        /// <summary>
        /// Recurses into every nested control; the new size is the old point size times scaleFont.
        /// </summary>
        private void SetControlsFont(Control.ControlCollection controls, float scaleFont)
        {
            foreach (Control control in controls)
            {
                control.Font = new Font(control.Font.FontFamily, control.Font.SizeInPoints * scaleFont);
                if (control.Controls.Count != 0)
                    SetControlsFont(control.Controls, scaleFont);
            }
        }

        /// <summary>
        /// Stores the area, counts the promotion's items and measures which counts fit. When
        /// scaling is allowed, it rescales once and measures again.
        /// </summary>
        public void SetCountBanners(Promotion SelectedPromotion, float HeightBannerArea, float WidthBannerArea)
        {
            heightBannerArea = HeightBannerArea;
            widthBannerArea = WidthBannerArea;
            int countAdditions = SelectedPromotion.Additions.Count();
            int countSubstitutes = SelectedPromotion.Substitutes.Count();
            ScreenResolution resolution = GetScreenResolution();
            bool allowScale = AllowScale(resolution);
            SetCountBanners(scaleHeight, panelBonusScale, countAdditions, countSubstitutes, heightBannerArea, WidthBannerArea, allowScale);
            // Nothing fits, so the panel heights are left untouched.
            if (!IsAddBanners())
                return;

            additions = SelectedPromotion.Additions.Take(countTakeAdditions);
            substitutes = SelectedPromotion.Substitutes.Take(countTakeSubstitutes);
            UCPromotionItem item = new UCPromotionItem(scaleHeight);
            item.SetHeightPanelBonusMain(panelBonusScale);
            // One banner row, including its top and bottom margins.
            int itemHeight = item.Height + item.Margin.Top + item.Margin.Bottom;
            // Fewer than three additions fill one row, so the addition panel shrinks to one row
            // and HeightOrigin loses that row too. This raises scaleHeight in the rescale below.
            if (additions.Count() < 3)
            {
                flowLayoutPanelAddition.Height = itemHeight;
                HeightOrigin -= itemHeight;
            }
            else
            {
                flowLayoutPanelAddition.Height = 2 * itemHeight;
            }

            // One-time rescale. The panels are split across the full banner area, and fonts shrink
            // only when the header panel is shorter than its font's height; they are never
            // enlarged. Counts are then measured again with the new scaleHeight, with allowScale
            // forced true.
            if (allowScale && !isScaled)
            {
                isScaled = true;
                scaleHeight = heightBannerArea / HeightOrigin;
                AutoScaleMode = AutoScaleMode.None;
                SetHeightPanels(true, HeightBannerArea);
                // For example, a 20 px header with a 25 px font height gives 0.8 and every font
                // shrinks to 80%; a 30 px header gives 1.2 and fonts stay as they are.
                float scaleFont = (float)panelHeaderAdditions.Height / panelHeaderAdditions.Font.Height;
                if (scaleFont < 1f)
                    SetControlsFont(scaleFont);
                SetCountBanners(scaleHeight, panelBonusScale, countAdditions, countSubstitutes, heightBannerArea, WidthBannerArea, true);
            }
        }

        /// <summary>
        /// Multiplies the primary screen bounds by the rounded scale and matches the result against
        /// three sizes; any other size is reported as 1920x1080. For example, 1536x864 at scale
        /// 1.25 becomes 1920x1080.
        /// </summary>
        private ScreenResolution GetScreenResolution()
        {
            ScreenResolution resolution = ScreenResolution.resolution1920x1080;
            Rectangle bounds = Screen.PrimaryScreen.Bounds;
            int height = (int)Math.Round((double)(bounds.Height * scale));
            int width = (int)Math.Round((double)(Screen.PrimaryScreen.Bounds.Width * scale));
            if (width == 1920 && height == 1080)
                resolution = ScreenResolution.resolution1920x1080;
            else if (scale == 1.25f && width == 1280 && height == 1024)
                resolution = ScreenResolution.resolution1280x1024;
            else if (scale == 1f && width == 1024 && height == 768)
                resolution = ScreenResolution.resolution1024x768;
            return resolution;
        }

        /// <summary>
        /// Only the three listed scale and resolution pairs allow rescaling. Because unmatched
        /// sizes report as 1920x1080, a scale of 1.5 allows it on any screen size.
        /// </summary>
        private bool AllowScale(ScreenResolution resolution)
        {
            if (scale == 1.5f && resolution == ScreenResolution.resolution1920x1080)
                return true;
            if (scale == 1.25f && resolution == ScreenResolution.resolution1280x1024)
                return true;
            return scale == 1f && resolution == ScreenResolution.resolution1024x768;
        }

        /// <summary>
        /// Measures the full layout with a probe banner: addition header and key phrase, two
        /// addition rows, substitute header and key phrase, one substitute row, all with margins.
        /// It then picks counts by how far that layout overflows the area.
        /// </summary>
        private void SetCountBanners(float scaleHeight, float panelBonusScale, int countAdditions, int countSubstitutes,
            float HeightBannerArea, float WidthBannerArea, bool allowScale)
        {
            countTakeAdditions = 0;
            countTakeSubstitutes = 0;
            UCPromotionItem item = new UCPromotionItem(scaleHeight);
            item.SetHeightPanelBonusMain(panelBonusScale);

            // Height from the top through both addition rows, down to the substitute header's top
            // margin.
            int heightToSubstitutes = panelHeaderAdditions.Margin.Top + panelHeaderAdditions.Height + panelHeaderAdditions.Margin.Bottom +
                panelKeyPhraseAdditions.Margin.Top + panelKeyPhraseAdditions.Height + panelKeyPhraseAdditions.Margin.Bottom +
                flowLayoutPanelAddition.Margin.Top + 2 * (item.Height + item.Margin.Top + item.Margin.Bottom) +
                flowLayoutPanelAddition.Margin.Bottom + panelHeaderSubstitutes.Margin.Top;
            // Adds the substitute header and key phrase, ending where the substitute banners
            // start.
            int heightToSubstituteBanners = heightToSubstitutes + panelHeaderSubstitutes.Height + panelHeaderSubstitutes.Margin.Bottom +
                panelKeyPhraseSubstitutes.Margin.Top + panelKeyPhraseSubstitutes.Height + panelKeyPhraseSubstitutes.Margin.Bottom +
                flowLayoutPanelSubstitute.Margin.Top;
            // HeightOrigin is overwritten on every pass with this total.
            int heightTotal = heightToSubstituteBanners + flowLayoutPanelSubstitute.Margin.Bottom + flowLayoutPanel.Margin.Bottom +
                item.Height + item.Margin.Top + item.Margin.Bottom;
            HeightOrigin = heightTotal;
            // Two banners side by side plus the outer panel's side margins.
            int widthTotal = 2 * item.Width + 2 * item.Margin.Left + 2 * item.Margin.Right + flowLayoutPanel.Margin.Left +
                flowLayoutPanel.Margin.Right;

            // A positive excess means overflow; zero or below means the layout fits.
            float heightExcess = heightTotal - HeightBannerArea;
            float widthExcess = widthTotal - WidthBannerArea;
            // Height tiers for the branches below: the substitute banner row alone, the whole
            // substitute section, and that section plus one more row. Overflow beyond the last
            // tier, or width overflow over half the area, leaves both counts at 0.
            int heightSubstituteBanners = heightTotal - heightToSubstituteBanners;
            int heightSubstitutes = heightTotal - heightToSubstitutes;
            int heightSubstitutesAndBanners = heightSubstitutes + heightSubstituteBanners;

            // Reset on every pass; GetCountTakeAdditions may switch it to TopDown.
            flowLayoutPanelAddition.FlowDirection = FlowDirection.LeftToRight;

            // Everything fits in height. With width fitting too, this gives 4 additions (two rows
            // of two) and 2 substitutes; with width overflowing by at most half the area, only one
            // column is used.
            if (heightExcess <= 0f)
            {
                if (widthExcess <= 0f)
                {
                    countTakeAdditions = 4;
                    countTakeSubstitutes = 2;
                    return;
                }
                if (widthExcess <= WidthBannerArea / 2f)
                {
                    countTakeAdditions = GetCountTakeAdditions(countAdditions);
                    countTakeSubstitutes = 1;
                }
            }
            else if (heightExcess <= heightSubstituteBanners)
            {
                // Only the substitute banner row overflows. With width fitting, both kinds get 2
                // when both exist; otherwise additions get 4 or substitutes get 2. The
                // countSubstitutes check comes first, so a promotion with neither kind still gets
                // 4 additions, which Take turns into none.
                if (widthExcess <= 0f)
                {
                    if (countSubstitutes != 0 && countAdditions != 0)
                    {
                        countTakeSubstitutes = 2;
                        countTakeAdditions = 2;
                        return;
                    }
                    if (countSubstitutes == 0)
                    {
                        countTakeAdditions = 4;
                        return;
                    }
                    if (countAdditions == 0)
                        countTakeSubstitutes = 2;
                }
                else if (widthExcess <= WidthBannerArea / 2f)
                {
                    // Single column: additions as GetCountTakeAdditions decides, plus one
                    // substitute when any exist.
                    if (countSubstitutes == 0)
                    {
                        countTakeAdditions = GetCountTakeAdditions(countAdditions);
                        return;
                    }
                    countTakeAdditions = GetCountTakeAdditions(countAdditions);
                    countTakeSubstitutes = 1;
                }
            }
            else if (heightExcess <= heightSubstitutes)
            {
                // The whole substitute section overflows. With both kinds and at least as many
                // additions, the result is 2 and 2 only under allowScale, as in the second pass
                // after a rescale, and otherwise 4 additions; with more substitutes, only 2
                // substitutes.
                if (widthExcess <= 0f)
                {
                    if (countSubstitutes != 0 && countAdditions != 0)
                    {
                        if (countAdditions >= countSubstitutes)
                        {
                            if (allowScale)
                            {
                                countTakeAdditions = 2;
                                countTakeSubstitutes = 2;
                                return;
                            }
                            countTakeAdditions = 4;
                            return;
                        }
                        countTakeSubstitutes = 2;
                        return;
                    }
                    if (countSubstitutes == 0)
                    {
                        countTakeAdditions = 4;
                        return;
                    }
                    if (countAdditions == 0)
                        countTakeSubstitutes = 2;
                }
                else if (widthExcess <= WidthBannerArea / 2f)
                {
                    // Single column: additions only when there are more than two and no
                    // substitutes; otherwise a single substitute.
                    if (countAdditions > 2 && countSubstitutes == 0)
                    {
                        countTakeAdditions = GetCountTakeAdditions(countAdditions);
                        return;
                    }
                    countTakeSubstitutes = 1;
                }
            }
            else if (heightExcess > heightSubstitutes && heightExcess <= heightSubstitutesAndBanners)
            {
                // Overflow reaches one row past the substitute section, so only the kind with more
                // items is shown, and ties favour additions. That kind gets 2 when width fits, or
                // 1 when width overflows by strictly less than half the area.
                if (widthExcess <= 0f)
                {
                    if (countAdditions >= countSubstitutes)
                    {
                        countTakeAdditions = 2;
                        return;
                    }
                    countTakeSubstitutes = 2;
                    return;
                }
                if (widthExcess < WidthBannerArea / 2f)
                {
                    if (countAdditions >= countSubstitutes)
                    {
                        countTakeAdditions = 1;
                        return;
                    }
                    countTakeSubstitutes = 1;
                }
            }
        }

        /// <summary>
        /// Runs the full public count pass, including any one-time rescale, so this call also
        /// changes panel heights and the counts the next PromotionSelected uses.
        /// </summary>
        public bool IsDisplayBanners(Promotion SelectedPromotion, float HeightBannerArea, float WidthBannerArea)
        {
            bool isDisplay = true;
            SetCountBanners(SelectedPromotion, HeightBannerArea, WidthBannerArea);
            if (countTakeAdditions == 0 && countTakeSubstitutes == 0)
                isDisplay = false;
            return isDisplay;
        }

        private bool IsAddBanners()
        {
            bool isAdd = true;
            if (countTakeAdditions == 0 && countTakeSubstitutes == 0)
                isAdd = false;
            return isAdd;
        }

        /// <summary>
        /// Rebuilds the banners for the promotion in the event, using the counts from the last
        /// count pass; a null argument leaves the current banners in place.
        /// </summary>
        public void PromotionSelected(object sender, PromotionChequeItemSelectedEventArgs e)
        {
            if (e == null)
                return;

            SelectedPromotion = e.Promotion;
            // Hidden while the panels are rebuilt and shown again at the end.
            Visible = false;
            // Old banners are unsubscribed and disposed before new ones are added.
            ClearBanners(flowLayoutPanelAddition);
            ClearBanners(flowLayoutPanelSubstitute);
            additions = new List<PROMOTION_ITEM>();
            substitutes = new List<PROMOTION_ITEM>();

            if (IsAddBanners())
            {
                additions = SelectedPromotion.Additions.Take(countTakeAdditions);
                substitutes = SelectedPromotion.Substitutes.Take(countTakeSubstitutes);

                foreach (PROMOTION_ITEM addition in additions)
                {
                    // Items with no accessible stock are skipped, so a panel can hold fewer
                    // banners than the taken count, or none.
                    if (addition.StockDetail.ACCESSIBLE > 0m)
                    {
                        UCPromotionItem ucItem = new UCPromotionItem(scaleHeight);
                        ucItem.BannerClickedEvent += ucItem_BannerClicked;
                        // Depends only on the promotion, so every addition gets the same type.
                        bool isGlobalAddition = SelectedPromotion.GetPromotionAddition(SelectedPromotion.ID_GOODS_GLOBAL) != null;
                        ucItem.Object2Control(addition, isGlobalAddition ? Promotion.EType.AdditionGlobal : Promotion.EType.Addition);
                        flowLayoutPanelAddition.Controls.Add(ucItem);
                    }
                }

                foreach (PROMOTION_ITEM substitute in substitutes)
                {
                    if (substitute.StockDetail.ACCESSIBLE > 0m)
                    {
                        UCPromotionItem ucItem = new UCPromotionItem(scaleHeight);
                        ucItem.BannerClickedEvent += ucItem_BannerClicked;
                        ucItem.Object2Control(substitute, Promotion.EType.Substitute);
                        flowLayoutPanelSubstitute.Controls.Add(ucItem);
                    }
                }
            }

            // Applies the bonus panel proportion to every banner once both panels are filled.
            foreach (object control in flowLayoutPanelAddition.Controls)
                ((UCPromotionItem)control).SetHeightPanelBonusMain(panelBonusScale);
            foreach (object control in flowLayoutPanelSubstitute.Controls)
                ((UCPromotionItem)control).SetHeightPanelBonusMain(panelBonusScale);

            // A section's header and key phrase are shown only when its panel received at least
            // one banner.
            if (flowLayoutPanelAddition.Controls.Count != 0)
            {
                panelHeaderAdditions.Visible = true;
                panelKeyPhraseAdditions.Visible = true;
                flowLayoutPanelAddition.Visible = true;
                labelKeyPhraseAddition.Text = SelectedPromotion.KeyPhraseAddition;
            }
            else
            {
                panelHeaderAdditions.Visible = false;
                panelKeyPhraseAdditions.Visible = false;
                flowLayoutPanelAddition.Visible = false;
            }

            if (flowLayoutPanelSubstitute.Controls.Count != 0)
            {
                panelHeaderSubstitutes.Visible = true;
                panelKeyPhraseSubstitutes.Visible = true;
                flowLayoutPanelSubstitute.Visible = true;
                labelKeyPhraseSubstitute.Text = SelectedPromotion.KeyPhraseSubstitute;
            }
            else
            {
                panelHeaderSubstitutes.Visible = false;
                panelKeyPhraseSubstitutes.Visible = false;
                flowLayoutPanelSubstitute.Visible = false;
            }

            // Both adjustments read a non-empty panel's first banner, so they run only when at
            // least one banner was added.
            if (flowLayoutPanelAddition.Controls.Count != 0 || flowLayoutPanelSubstitute.Controls.Count != 0)
            {
                HorizontalCenterAdjust();
                BannersHeightAdjust();
            }
            Visible = true;
        }

        /// <summary>
        /// Centres a row two banners wide, based on the first banner's size. For example, a 357 px
        /// panel with 170 px banners and 3 px side margins gives 2×176 = 352 and a left padding of
        /// 2. The same padding is copied to the other panel so both columns line up.
        /// </summary>
        private void HorizontalCenterAdjust()
        {
            FlowLayoutPanel filledPanel = null;
            FlowLayoutPanel otherPanel = null;
            if (flowLayoutPanelAddition.Controls.Count != 0)
            {
                filledPanel = flowLayoutPanelAddition;
                otherPanel = flowLayoutPanelSubstitute;
            }
            else if (flowLayoutPanelSubstitute.Controls.Count != 0)
            {
                filledPanel = flowLayoutPanelSubstitute;
                otherPanel = flowLayoutPanelAddition;
            }
            UCPromotionItem item = filledPanel.Controls[0] as UCPromotionItem;
            int bannersWidth = 2 * (item.Margin.Left + item.Width + item.Margin.Right);
            int left = (flowLayoutPanelAddition.Width - bannersWidth) / 2;
            filledPanel.Padding = new Padding(left, filledPanel.Padding.Top, filledPanel.Padding.Right, filledPanel.Padding.Bottom);
            otherPanel.Padding = filledPanel.Padding;
        }

        /// <summary>
        /// Caps each banner's height at its own panel's height.
        /// </summary>
        private void BannersHeightAdjust()
        {
            foreach (object control in flowLayoutPanelAddition.Controls)
            {
                UCPromotionItem item = control as UCPromotionItem;
                if (item != null && item.Height > flowLayoutPanelAddition.Height)
                    item.Height = flowLayoutPanelAddition.Height;
            }
            foreach (object control in flowLayoutPanelSubstitute.Controls)
            {
                UCPromotionItem item = control as UCPromotionItem;
                if (item != null && item.Height > flowLayoutPanelSubstitute.Height)
                    item.Height = flowLayoutPanelSubstitute.Height;
            }
        }

        /// <summary>
        /// Iterates over a snapshot because disposing a control removes it from its parent's
        /// collection, which would change the collection being enumerated. Clear then removes any
        /// controls that remain.
        /// </summary>
        private void ClearBanners(FlowLayoutPanel panel)
        {
            foreach (UCPromotionItem item in panel.Controls.OfType<UCPromotionItem>().ToList())
            {
                item.BannerClickedEvent -= ucItem_BannerClicked;
                item.Dispose();
            }
            panel.Controls.Clear();
        }

        /// <summary>
        /// For example, 5 additions give 2 and switch the panel to TopDown, so two banners stack in
        /// one column; 0 or 1 give 1 and keep LeftToRight.
        /// </summary>
        private int GetCountTakeAdditions(int countAdditions)
        {
            int count = 0;
            if (countAdditions < 2)
            {
                count = 1;
            }
            else
            {
                flowLayoutPanelAddition.FlowDirection = FlowDirection.TopDown;
                count = 2;
            }
            return count;
        }

        /// <summary>
        /// Re-raises a banner's click with SelectedPromotion as the sender and the arguments
        /// unchanged.
        /// </summary>
        private void ucItem_BannerClicked(object sender, BannerPromotionClickedEventArgs e)
        {
            if (BannerClickedEvent != null)
                BannerClickedEvent(SelectedPromotion, e);
        }

        public void Object2Control(Promotion promotion)
        {
        }

        /// <summary>
        /// Width of the outer flow panel that holds both sections.
        /// </summary>
        public int GetWidth()
        {
            return flowLayoutPanel.Width;
        }

        /// <summary>
        /// Screen sizes GetScreenResolution can report; 1920x1080 also stands for any unmatched
        /// size.
        /// </summary>
        private enum ScreenResolution
        {
            resolution1920x1080 = 0,
            resolution1280x1024 = 1,
            resolution1024x768 = 2
        }
    }
}

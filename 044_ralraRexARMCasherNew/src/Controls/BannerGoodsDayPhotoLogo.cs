/*
 * Adds a 150-pixel logo docked at the bottom of the goods-of-the-day tile. Clicks on the logo are
 * raised as the tile's own Click, so the whole tile reacts the same way.
 */
using System.Windows.Forms;

using ralraRex.ARMBusinessLogic;

namespace ralraRex.ARMCasherNew.Controls
{
    /// <summary>
    /// Плитка «товара дня» без фотографии товара: под текстом плитки — логотип акции.
    /// </summary>
    public class BannerGoodsDayPhotoLogo : BannerGoodsDay, IBannerGoodsDay
    {
        public BannerGoodsDayPhotoLogo()
        {
            var logo = new PictureBox
            {
                Dock = DockStyle.Bottom,
                Height = 150,
                SizeMode = PictureBoxSizeMode.Zoom,
                Image = global::ralraRex.ARMCasherNew.Properties.Resources.BannerGoodsDayLogo
            };
            logo.Click += (s, e) => OnClick(e);
            Controls.Add(logo);
        }

        /// <summary>
        /// Only delegates to the base method, since the logo needs no data.
        /// </summary>
        public new void Object2Control(BANNER_GOODS_DAY bgd)
        {
            base.Object2Control(bgd);
        }
    }
}

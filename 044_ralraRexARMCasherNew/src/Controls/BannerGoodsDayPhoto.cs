using System.Drawing;
using System.IO;
using System.Windows.Forms;

using ralraRex.ARMBusinessLogic;

namespace ralraRex.ARMCasherNew.Controls
{
    /// <summary>
    /// Плитка «товара дня» с фотографией товара (PHOTO из акции) под текстом плитки.
    /// </summary>
    public class BannerGoodsDayPhoto : BannerGoodsDay, IBannerGoodsDay
    {
        private readonly PictureBox _picture;

        public BannerGoodsDayPhoto()
        {
            _picture = new PictureBox { Dock = DockStyle.Bottom, Height = 150, SizeMode = PictureBoxSizeMode.Zoom };
            _picture.Click += (s, e) => OnClick(e);
            Controls.Add(_picture);
        }

        public new void Object2Control(BANNER_GOODS_DAY bgd)
        {
            base.Object2Control(bgd);
            _picture.Image = ToImage(bgd.PHOTO);
        }

        /// <summary>Картинка из байтов фотографии; нет фотографии или она не читается — null.</summary>
        internal static Image ToImage(byte[] photo)
        {
            if (photo == null || photo.Length == 0)
                return null;
            try
            {
                using (var stream = new MemoryStream(photo))
                    return new Bitmap(Image.FromStream(stream));
            }
            catch (System.ArgumentException)
            {
                return null;
            }
        }
    }
}

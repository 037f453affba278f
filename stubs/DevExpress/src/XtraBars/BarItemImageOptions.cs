// Stand-in for DevExpress.XtraBars.BarItemImageOptions: the small and large image of a bar item.
using System.Drawing;

namespace DevExpress.XtraBars
{
    public class BarItemImageOptions
    {
        private readonly BarItem item;
        private Image image, largeImage;

        internal BarItemImageOptions(BarItem item) { this.item = item; }

        public Image Image { get { return image; } set { image = value; item.Refresh(); } }
        public int ImageIndex { get; set; } = -1;
        public Image LargeImage { get { return largeImage; } set { largeImage = value; item.Refresh(); } }
    }
}

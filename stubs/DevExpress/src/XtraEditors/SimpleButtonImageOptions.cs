// Stand-in for DevExpress.XtraEditors.SimpleButtonImageOptions: the image of a SimpleButton and where it sits.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class SimpleButtonImageOptions
    {
        private readonly Button button;
        private ImageLocation location;

        internal SimpleButtonImageOptions(Button button) { this.button = button; }

        public Image Image { get { return button.Image; } set { button.Image = value; } }

        public ImageLocation Location
        {
            get { return location; }
            set
            {
                location = value;
                // Only MiddleLeft moves the image; other locations are just stored, unlike
                // DevExpress.
                if (value == ImageLocation.MiddleLeft) { button.ImageAlign = ContentAlignment.MiddleLeft; button.TextImageRelation = TextImageRelation.ImageBeforeText; }
            }
        }
    }
}

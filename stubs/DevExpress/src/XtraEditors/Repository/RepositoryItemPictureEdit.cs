// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit: how a PictureEdit fits its image.
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemPictureEdit : RepositoryItem
    {
        private PictureSizeMode sizeMode;

        public PictureSizeMode SizeMode { get { return sizeMode; } set { sizeMode = value; OnPropertiesChanged(); } }
        public bool ShowMenu { get; set; } = true;
        public Utils.DefaultBoolean AllowZoomOnMouseWheel { get; set; }
        public Utils.DefaultBoolean AllowScrollOnMouseWheel { get; set; }
        public CameraMenuItemVisibility ShowCameraMenuItem { get; set; }

        public override BaseEdit CreateEditor() { return new PictureEdit(); }
    }
}

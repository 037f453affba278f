// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit: the settings of a PictureEdit.
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemPictureEdit : RepositoryItem
    {
        /// <summary>
        /// No context menu is shown in this stub, unlike DevExpress.
        /// </summary>
        public bool ShowMenu { get; set; } = true;
        public Utils.DefaultBoolean AllowZoomOnMouseWheel { get; set; }
        public Utils.DefaultBoolean AllowScrollOnMouseWheel { get; set; }
        public CameraMenuItemVisibility ShowCameraMenuItem { get; set; }

        public override BaseEdit CreateEditor() { return new PictureEdit(); }
    }
}

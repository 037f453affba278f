// Stand-in for the DevExpress enum DevExpress.XtraEditors.Controls.CameraMenuItemVisibility: whether a picture editor offers the camera.
namespace DevExpress.XtraEditors.Controls
{
    public enum CameraMenuItemVisibility { Auto }
}

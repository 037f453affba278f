// Stand-in for the DevExpress enum DevExpress.XtraEditors.Controls.PictureSizeMode: how a picture editor fits its image.
namespace DevExpress.XtraEditors.Controls
{
    public enum PictureSizeMode { Clip, Stretch, Zoom, Squeeze }
}

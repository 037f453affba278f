// Stand-in for the DevExpress enum DevExpress.XtraEditors.TileItemImageScaleMode: how a tile image scales.
namespace DevExpress.XtraEditors
{
    public enum TileItemImageScaleMode { Default, ZoomInside }
}

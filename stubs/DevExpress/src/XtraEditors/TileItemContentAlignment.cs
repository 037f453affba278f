// Stand-in for the DevExpress enum DevExpress.XtraEditors.TileItemContentAlignment: where tile content sits.
namespace DevExpress.XtraEditors
{
    public enum TileItemContentAlignment { Default, MiddleCenter }
}

// Stand-in for the DevExpress enum DevExpress.XtraEditors.LabelAutoSizeMode: how a label sizes itself.
namespace DevExpress.XtraEditors
{
    public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }
}

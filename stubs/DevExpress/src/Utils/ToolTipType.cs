// Stand-in for the DevExpress enum DevExpress.Utils.ToolTipType: the kind of tooltip shown.
namespace DevExpress.Utils
{
    public enum ToolTipType { Default, SuperTip }
}

// Stand-in for the DevExpress enum DevExpress.Utils.ToolTipAnchor: where a tooltip is anchored.
namespace DevExpress.Utils
{
    public enum ToolTipAnchor { Default }
}

// Stand-in for the DevExpress enum DevExpress.Utils.ToolTipIconSize: the size of a tooltip icon.
namespace DevExpress.Utils
{
    public enum ToolTipIconSize { Small, Large }
}

// Stand-in for the DevExpress enum DevExpress.Utils.ToolTipIconType: the icon of a tooltip.
namespace DevExpress.Utils
{
    public enum ToolTipIconType { None, Hand, Information, Question }
}

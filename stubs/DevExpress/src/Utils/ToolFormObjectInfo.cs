// Stand-in for DevExpress.Utils.ToolFormObjectInfo: the window that shows a flyout panel, if any.
namespace DevExpress.Utils
{
    public class ToolFormObjectInfo
    {
        public FlyoutPanelToolForm Form { get; internal set; }
    }
}

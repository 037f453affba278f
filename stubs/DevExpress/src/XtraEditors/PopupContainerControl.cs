// Stand-in for DevExpress.XtraEditors.PopupContainerControl: a panel that a PopupContainerEdit shows
// in its drop-down.
namespace DevExpress.XtraEditors
{
    public class PopupContainerControl : PanelControl
    {
        /// <summary>The editor whose drop-down shows the panel.</summary>
    }
}

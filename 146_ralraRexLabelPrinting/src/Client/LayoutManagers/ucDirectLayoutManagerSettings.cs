using System.Windows.Forms;

namespace ralraRex.LabelPrinting.Client.LayoutManagers
{
    /// <summary>
    /// The settings page of direct printing (printer type and port).
    /// </summary>
    public class ucDirectLayoutManagerSettings : UserControl, ILayoutManagerSettingsControl
    {
    }
}

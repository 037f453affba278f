using System.Windows.Forms;

namespace ralraRex.LabelPrinting.Client.LayoutManagers
{
    /// <summary>
    /// The settings page of the page layout (printer, labels per row and column, margins).
    /// </summary>
    public class ucTemplateXmlLayoutManagerSettings : UserControl, ILayoutManagerSettingsControl
    {
    }
}

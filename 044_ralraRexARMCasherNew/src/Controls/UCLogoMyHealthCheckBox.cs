/*
 * Pairs a checkbox with a 16-pixel logo picture built by InitializeComponent.
 */
using System.Windows.Forms;

namespace ralraRex.ARMCasherNew.Controls
{
    public partial class UCLogoMyHealthCheckBox : UserControl
    {
        public UCLogoMyHealthCheckBox()
        {
            InitializeComponent();
        }
    }
}

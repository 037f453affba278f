/*
 * Pairs a checkbox with a 16-pixel logo picture built by InitializeComponent.
 */
namespace ralraRex.ARMCasherNew.Controls
{
    public partial class UСLogoSymevanCheckBox : System.Windows.Forms.UserControl
    {
        public UСLogoSymevanCheckBox()
        {
            InitializeComponent();
        }
    }
}

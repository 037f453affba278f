/*
 * Shows the logo image as a stretched background and has no behaviour of its own.
 */
using System.Windows.Forms;

namespace ralraRex.ARMCasherNew.Controls
{
    public partial class BannerGoodsDayLogo : UserControl
    {
        public BannerGoodsDayLogo()
        {
            InitializeComponent();
        }
    }
}

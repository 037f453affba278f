// Stand-in for DevExpress.XtraEditors.ButtonsPanelControl.ButtonImageOptions: the image of a panel button.
using System.Drawing;

namespace DevExpress.XtraEditors.ButtonsPanelControl
{
    public class ButtonImageOptions
    {
    }
}

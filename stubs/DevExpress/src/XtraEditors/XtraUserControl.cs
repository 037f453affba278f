// Stand-in for DevExpress.XtraEditors.XtraUserControl: a WinForms UserControl.
using System.Windows.Forms;
using DevExpress.LookAndFeel;

namespace DevExpress.XtraEditors
{
    public class XtraUserControl : UserControl
    {
    }
}

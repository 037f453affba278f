// Stand-in for DevExpress.XtraEditors.XtraForm: a WinForms Form.
using System.Windows.Forms;
using DevExpress.LookAndFeel;

namespace DevExpress.XtraEditors
{
    public class XtraForm : Form
    {
        public DevExpress.Utils.AppearanceObject Appearance { get; private set; }

        public XtraForm()
        {
            Appearance = new DevExpress.Utils.AppearanceObject();
            Appearance.Changed += (s, e) => Appearance.ApplyTo(this);
        }
    }
}

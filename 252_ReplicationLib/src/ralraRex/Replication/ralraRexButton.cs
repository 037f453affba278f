/*
 * A WinForms Button that turns on GDI+ compatible text rendering as it is constructed.
 */
using System.Windows.Forms;

namespace ralraRex.Replication
{
    public class ralraRexButton : System.Windows.Forms.Button
    {
        public ralraRexButton()
        {
            InitializeComponent();
        }
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.UseCompatibleTextRendering = true;
        }
    }

}

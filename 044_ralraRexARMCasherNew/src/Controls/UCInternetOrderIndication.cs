/*
 * Shows an icon with a pending order count and hides it from any thread by marshalling the change
 * to the UI thread, and reports clicks on the icon through a public delegate.
 */
using System;
using System.Windows.Forms;

namespace ralraRex.ARMCasherNew.Controls {
    public partial class UCInternetOrderIndication : UserControl {
        public EventHandler OnLMBClick;

        public UCInternetOrderIndication() {
            InitializeComponent();
        }

        public void ShowIcon(int count) {
            Action action = () => {
                OrderCountLablel.Text = count.ToString();
                Visible = true;
            };

            // BeginInvoke queues the update without waiting for it, and needs the control's window
            // handle to exist.
            BeginInvoke(action);
        }

        public void HideIcon() {
            Action action = () => {
                OrderCountLablel.Text = "0";
                Visible = false;
            };
            BeginInvoke(action);
        }

        private void pictureBox1_MouseClick(object sender, MouseEventArgs e) {
            if(OnLMBClick != null) {
                OnLMBClick(this, EventArgs.Empty);
            }
        }
    }
}

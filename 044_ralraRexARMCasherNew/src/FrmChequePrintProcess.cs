using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.ARMCasherNew
{
    /// <summary>
    /// Окно "Идет печать чека. Подождите..." на время печати чеков на ККМ (показывается Show и
    /// закрывается вызывающим кодом).
    /// </summary>
    public class FrmChequePrintProcess : Form
    {
        public FrmChequePrintProcess()
        {
            Text = "Печать чека";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ControlBox = false;
            ShowInTaskbar = false;
            TopMost = true;
            ClientSize = new Size(320, 60);
            Controls.Add(new Label
            {
                Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter,
                Text = "Идет печать чека. Подождите..."
            });
        }
    }
}

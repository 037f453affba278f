using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.ARMCasherNew
{
    /// <summary>
    /// Ожидание, пока коды маркировки чека передаются в ККМ: окно без кнопок, его закрывает тот,
    /// кто передаёт коды.
    /// </summary>
    public class FrmKizMarkSendToKKMProcess : Form
    {
        public FrmKizMarkSendToKKMProcess()
        {
            Text = "Коды маркировки";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ControlBox = false;
            ShowInTaskbar = false;
            TopMost = true;
            ClientSize = new Size(420, 80);
            Controls.Add(new Label
            {
                Text = "Идет передача кодов маркировки в ККМ. Подождите...",
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleCenter,
                Font = new Font("Arial", 10f, FontStyle.Bold)
            });
        }
    }
}

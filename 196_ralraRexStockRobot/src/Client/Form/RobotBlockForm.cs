using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.StockRobot.Client.Form
{
    /// <summary>
    /// Модальное окно ожидания выгрузки из робота: держит документ, пока обработчик события
    /// завершения заказа не выставит DialogResult (OK, Cancel, Ignore) и не закроет окно.
    /// </summary>
    public class RobotBlockForm : System.Windows.Forms.Form
    {
        public RobotBlockForm()
        {
            Text = "Робот";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ControlBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(320, 80);
            Controls.Add(new Label
            {
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleCenter,
                Text = "Идёт выгрузка из робота. Ожидайте..."
            });
        }
    }
}

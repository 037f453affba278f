using System;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.ARMCasherNew
{
    /// <summary>
    /// Блокировка кассы по времени смены (смена открыта больше суток или наступило время
    /// принудительного закрытия): продажа невозможна, пока кассир не выполнит инкассацию и не
    /// закроет смену. "Инкассация" вызывает EncashmentEvent (окно изъятия наличных), "Смена
    /// закрыта" закрывает окно с DialogResult.OK.
    /// </summary>
    public class FrmARMSessionBlock : Form
    {
        public event EventHandler EncashmentEvent;

        public FrmARMSessionBlock()
        {
            Text = "Касса заблокирована";
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ClientSize = new Size(460, 170);
            Label message = new Label
            {
                Dock = DockStyle.Fill,
                Padding = new Padding(12),
                Font = new Font("Arial", 11f, FontStyle.Bold),
                Text = "Смена должна быть закрыта.\nВыполните инкассацию и снимите Z-отчёт, затем нажмите \"Смена закрыта\"."
            };
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 44, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(6) };
            Button closed = new Button { Text = "Смена закрыта", Width = 140, Height = 30, DialogResult = DialogResult.OK };
            Button encashment = new Button { Text = "Инкассация", Width = 140, Height = 30 };
            encashment.Click += (s, e) => EncashmentEvent?.Invoke(this, EventArgs.Empty);
            buttons.Controls.Add(closed);
            buttons.Controls.Add(encashment);
            Controls.Add(message);
            Controls.Add(buttons);
            AcceptButton = encashment;
        }
    }
}

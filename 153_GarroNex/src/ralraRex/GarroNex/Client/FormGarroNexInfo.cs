/*
 * Modal notice that the GarroNex module is missing. It returns OK when the user chooses to
 * download and Cancel otherwise, leaving the action to the caller.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.GarroNex.Client
{
    /// <summary>
    /// Сообщение о том, что модуль GarroNex не установлен: OK - перейти к загрузке установщика,
    /// Отмена - закрыть программу.
    /// </summary>
    public class FormGarroNexInfo : Form
    {
        public FormGarroNexInfo()
        {
            Text = "GarroNex";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(420, 120);

            var label = new Label
            {
                Text = "На этом компьютере не установлен модуль GarroNex, без которого программа не работает.\r\n" +
                       "Загрузить и запустить установку?",
                Location = new Point(12, 12),
                Size = new Size(396, 60)
            };
            // Each button's DialogResult closes the modal form with that result. Enter and Esc map
            // to them through AcceptButton and CancelButton, and closing the window from the title
            // bar also yields Cancel.
            var btnOk = new Button { Text = "Загрузить", DialogResult = DialogResult.OK };
            btnOk.SetBounds(252, 85, 75, 23);
            var btnCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel };
            btnCancel.SetBounds(333, 85, 75, 23);
            Controls.AddRange(new Control[] { label, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }
    }
}

// Written for the build: the "nothing found" alert that the cash register's internet-order editor
// shows when a typed code or a marking code finds no lot.
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.ARMCasherNew.Forms
{
    /// <summary>
    /// Сообщение "ничего не найдено" при подборе товара.
    /// </summary>
    public class FrmNothingFoundAlert : Form
    {
        /// <summary>Текст сообщения по умолчанию.</summary>
        public const string DefaultMessage = "По введенному значению ничего не найдено.";

        public FrmNothingFoundAlert(string message)
        {
            Text = "Ничего не найдено";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(360, 100);
            Label lbMessage = new Label { Text = string.IsNullOrEmpty(message) ? DefaultMessage : message, Location = new Point(12, 12), Size = new Size(336, 44) };
            Button btnOk = new Button { Text = "OK", Location = new Point(273, 66), Size = new Size(75, 23), DialogResult = DialogResult.OK };
            Controls.AddRange(new Control[] { lbMessage, btnOk });
            AcceptButton = btnOk;
            CancelButton = btnOk;
            Message = lbMessage.Text;
        }

        /// <summary>Показанный текст.</summary>
        public string Message { get; private set; }

        public static void ShowMessage()
        {
            ShowMessage(DefaultMessage);
        }

        public static void ShowMessage(string message)
        {
            using (FrmNothingFoundAlert frm = new FrmNothingFoundAlert(message))
            {
                frm.ShowDialog();
            }
        }
    }
}

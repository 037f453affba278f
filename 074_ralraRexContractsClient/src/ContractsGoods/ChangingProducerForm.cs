/*
 * A modal dialog for entering a new producer name for a contract goods line. ShowDialog(string)
 * puts the current name in the text box, and after OK the caller reads Producer. The buttons'
 * DialogResult values close the form, and Enter and Esc act as OK and Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.Contracts.Client.ContractsGoods
{
    /// <summary>
    /// Изменение производителя товара контракта: показывает текущее значение, OK принимает новое.
    /// </summary>
    public class ChangingProducerForm : Form
    {
        private readonly TextBox editor;

        public ChangingProducerForm()
        {
            editor = new TextBox { Width = 300 };
            var label = new Label { Text = "Новый производитель:", AutoSize = true, Location = new Point(9, 12) };
            editor.Location = new Point(150, 9);
            var bOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(150, 42) };
            var bCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Location = new Point(235, 42) };

            Text = "Изменение производителя";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(460, 76);
            AcceptButton = bOK;
            CancelButton = bCancel;
            Controls.AddRange(new Control[] { label, editor, bOK, bCancel });
        }

        public string Producer
        {
            // Surrounding spaces are dropped, so " abc " comes back as "abc", and a box holding
            // only spaces yields an empty string.
            get { return editor.Text.Trim(); }
        }

        public DialogResult ShowDialog(string producer)
        {
            editor.Text = producer;
            return ShowDialog();
        }
    }
}

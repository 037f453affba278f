/*
 * A modal dialog that shows a LockException message and offers two choices, removing the lock or
 * cancelling. The static Show is the only entry point. It builds the form, shows it modally and
 * returns the option held in the result field. The button handlers set result and then set
 * DialogResult, which closes the modal form.
 */
using System.Drawing;
using System.Windows.Forms;
using ralraRex.MetaData;

namespace ralraRex.CommonEx.Base.ObjectController
{
    /// <summary>
    /// Сообщение о чужой блокировке с выбором: снять блокировку или отказаться от действия.
    /// </summary>
    public class UnlockForm : Form
    {
        /// <summary>
        /// Stays None when the window is closed without either button, for example from the title
        /// bar.
        /// </summary>
        private UnlockOption result = UnlockOption.None;

        private UnlockForm(LockException exception)
        {
            Text = "Объект заблокирован";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(420, 120);
            Label label = new Label { Text = exception.Message, Location = new Point(12, 12), Size = new Size(396, 60) };
            Controls.Add(label);
            Button unlock = new Button { Text = "Снять блокировку" };
            unlock.SetBounds(152, 82, 130, 27);
            unlock.Click += (s, e) => Close(UnlockOption.Unlock);
            Button cancel = new Button { Text = "Отмена" };
            cancel.SetBounds(288, 82, 120, 27);
            cancel.Click += (s, e) => Close(UnlockOption.Cancel);
            Controls.Add(unlock);
            Controls.Add(cancel);
            // Escape clicks the cancel button, so pressing it returns Cancel rather than None.
            CancelButton = cancel;
        }

        /// <summary>
        /// An overload beside Form.Close(). Setting DialogResult is what closes the form while it
        /// is shown modally.
        /// </summary>
        private void Close(UnlockOption option)
        {
            result = option;
            DialogResult = DialogResult.OK;
        }

        /// <summary>Показывает блокировку exception и возвращает выбор пользователя.</summary>
        public static UnlockOption Show(LockException exception)
        {
            using (UnlockForm form = new UnlockForm(exception))
            {
                form.ShowDialog();
                return form.result;
            }
        }
    }
}

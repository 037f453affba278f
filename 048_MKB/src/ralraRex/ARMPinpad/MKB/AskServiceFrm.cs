/*
 * Lets the user pick a terminal service operation from a list. Each list entry pairs an Operation
 * with a UserCommand. Ordinary operations carry UserCommand.None, while the three report and copy
 * entries share RunUserCommand and differ by command. OK and a double-click both go through
 * Accept. Accept copies the selected pair into SelectedOperation and SelectedCommand before
 * setting DialogResult.OK. Cancel leaves both properties at their defaults.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.ARMPinpad.MKB
{
    /// <summary>
    /// Выбор сервисной операции терминала МКБ: операция и, для сервисных операций, команда.
    /// </summary>
    public class AskServiceFrm : Form
    {
        /// <summary>
        /// Each entry keeps the operation and command together. The ListBox shows it through
        /// ToString.
        /// </summary>
        private sealed class ServiceItem
        {
            public string Text;
            public PinpadMKB.Operation Operation;
            public PinpadMKB.UserCommand Command;

            public override string ToString()
            {
                // The ListBox shows the entry through this, so the list displays the Russian
                // caption.
                return Text;
            }
        }

        private readonly ListBox lstOperations;

        public PinpadMKB.Operation SelectedOperation { get; private set; }

        public PinpadMKB.UserCommand SelectedCommand { get; private set; }

        public AskServiceFrm()
        {
            lstOperations = new ListBox { Dock = DockStyle.Fill };
            lstOperations.Items.Add(new ServiceItem { Text = "Проверка связи", Operation = PinpadMKB.Operation.CheckConnection, Command = PinpadMKB.UserCommand.None });
            lstOperations.Items.Add(new ServiceItem { Text = "Подведение итогов за день", Operation = PinpadMKB.Operation.CheckSummary, Command = PinpadMKB.UserCommand.None });
            lstOperations.Items.Add(new ServiceItem { Text = "Возврат", Operation = PinpadMKB.Operation.Refund, Command = PinpadMKB.UserCommand.None });
            lstOperations.Items.Add(new ServiceItem { Text = "Короткий отчет", Operation = PinpadMKB.Operation.RunUserCommand, Command = PinpadMKB.UserCommand.ShortReport });
            lstOperations.Items.Add(new ServiceItem { Text = "Полный отчет", Operation = PinpadMKB.Operation.RunUserCommand, Command = PinpadMKB.UserCommand.FullReport });
            lstOperations.Items.Add(new ServiceItem { Text = "Копия чека", Operation = PinpadMKB.Operation.RunUserCommand, Command = PinpadMKB.UserCommand.ChequeCopy });
            // The first entry is preselected, so OK works without a click.
            lstOperations.SelectedIndex = 0;
            // A double-click accepts at once, using the same path as OK.
            lstOperations.DoubleClick += (sender, e) => Accept();

            // DialogResult None keeps the button from closing the form itself. Closing happens in
            // Accept.
            var btnOk = new Button { Text = "OK", DialogResult = DialogResult.None, Dock = DockStyle.Right };
            btnOk.Click += (sender, e) => Accept();
            var btnCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            var pnlButtons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            pnlButtons.Controls.Add(btnOk);
            pnlButtons.Controls.Add(btnCancel);

            Controls.Add(lstOperations);
            Controls.Add(pnlButtons);
            AcceptButton = btnOk;
            CancelButton = btnCancel;

            Text = "Сервисные операции";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(300, 200);
        }

        private void Accept()
        {
            var item = lstOperations.SelectedItem as ServiceItem;
            // With nothing selected, the form simply stays open.
            if (item == null)
                return;

            SelectedOperation = item.Operation;
            SelectedCommand = item.Command;
            // Setting DialogResult closes a modal dialog. The selection must therefore be copied
            // before this line.
            DialogResult = DialogResult.OK;
        }
    }
}

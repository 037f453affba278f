/*
 * Finds the document's assembler by badge barcode. Accept trims the entered code and ignores an
 * empty one. It asks the data manager for the employee id. Guid.Empty means no match: a warning is
 * shown and the text is selected for a new scan. A match is stored in IdAssembler and the form
 * closes with OK. Cancel leaves IdAssembler as Guid.Empty.
 */
using System;
using System.Windows.Forms;
using ralraRex.Assembler.Interfaces.DataManagers;

namespace ralraRex.Assembler.Views
{
    /// <summary>
    /// Выбор сборщика документа: сборщик сканирует (или вводит) штрихкод своего бейджа,
    /// сотрудник ищется по штрихкоду; найденный — IdAssembler, DialogResult.OK.
    /// </summary>
    public class SetAssemblerForm : Form
    {
        /// <summary>
        /// The data manager must not be null. It is used only in Accept to turn a barcode into an
        /// employee id.
        /// </summary>
        private readonly IAssemblerDataManager _dm;
        private readonly TextBox _barcode = new TextBox();

        public SetAssemblerForm(IAssemblerDataManager dm)
        {
            if (dm == null) throw new ArgumentNullException("dm");
            _dm = dm;

            Text = "Сборщик";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new System.Drawing.Size(320, 100);

            var label = new Label { Text = "Отсканируйте штрихкод сборщика:", Left = 12, Top = 12, Width = 296 };
            _barcode.SetBounds(12, 36, 296, 20);
            var ok = new Button { Text = "OK", Left = 152, Top = 66, Width = 75 };
            var cancel = new Button { Text = "Отмена", Left = 233, Top = 66, Width = 75, DialogResult = DialogResult.Cancel };
            // OK has no DialogResult, so a failed lookup keeps the dialog open.
            ok.Click += (sender, e) => Accept();
            Controls.AddRange(new Control[] { label, _barcode, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public Guid IdAssembler { get; private set; }

        private void Accept()
        {
            string barcode = _barcode.Text.Trim();
            // An empty code, including spaces only, is ignored without a message.
            if (barcode.Length == 0)
                return;
            // A result of Guid.Empty is treated as not found.
            Guid id = _dm.GetIdEmployee(barcode);
            if (id == Guid.Empty)
            {
                MessageBox.Show(this, string.Format("Сотрудник со штрихкодом '{0}' не найден.", barcode), Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Selecting the text lets the next scan replace it instead of appending to it.
                _barcode.SelectAll();
                return;
            }
            IdAssembler = id;
            // IdAssembler is set before DialogResult, so a caller that sees OK always gets a
            // non-empty id.
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}

using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.LabelPrinting.Client.PriceDesigner
{
    /// <summary>
    /// Asks how many columns and rows the designer's new table has.
    /// </summary>
    public class CreateTableForm : Form
    {
        private readonly NumericUpDown nudCols = new NumericUpDown { Minimum = 1, Maximum = 20, Value = 2, Location = new Point(120, 12) };
        private readonly NumericUpDown nudRows = new NumericUpDown { Minimum = 1, Maximum = 20, Value = 2, Location = new Point(120, 40) };

        public CreateTableForm()
        {
            Text = "Создать таблицу";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(260, 110);
            Controls.Add(new Label { Text = "Столбцов:", Location = new Point(12, 14), AutoSize = true });
            Controls.Add(new Label { Text = "Строк:", Location = new Point(12, 42), AutoSize = true });
            Controls.Add(nudCols);
            Controls.Add(nudRows);
            var bOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(90, 75) };
            var bCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Location = new Point(173, 75) };
            Controls.Add(bOk);
            Controls.Add(bCancel);
            AcceptButton = bOk;
            CancelButton = bCancel;
        }

        public int ColsCount
        {
            get { return (int)nudCols.Value; }
        }

        public int RowsCount
        {
            get { return (int)nudRows.Value; }
        }
    }
}

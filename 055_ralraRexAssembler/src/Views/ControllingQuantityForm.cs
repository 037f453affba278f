/*
 * Asks how many units of a document line to take. The spinner runs from 1 to the line's quantity.
 * OK and Cancel close the form through their DialogResult. Quantity is read afterwards, and it is
 * always a whole number within that range.
 */
using System;
using System.Windows.Forms;
using ralraRex.Assembler.Interfaces.Models;

namespace ralraRex.Assembler.Views
{
    /// <summary>
    /// Сколько единиц строки переносится в проконтролированные: от 1 до количества строки.
    /// </summary>
    public class ControllingQuantityForm : Form
    {
        private readonly NumericUpDown _quantity = new NumericUpDown();

        public ControllingQuantityForm(IAssemblyDocumentItem item)
        {
            // The item is checked first because its Name and Quantity set up the controls.
            if (item == null) throw new ArgumentNullException("item");

            Text = "Количество";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new System.Drawing.Size(320, 100);

            var label = new Label { Text = item.Name, Left = 12, Top = 12, Width = 296 };
            _quantity.SetBounds(12, 36, 120, 20);
            _quantity.Minimum = 1;
            // Math.Max keeps Maximum at 1 or more. A quantity of 0 or below therefore gives the
            // range 1 to 1.
            _quantity.Maximum = Math.Max(1, item.Quantity);
            _quantity.Value = 1;
            // OK closes straight away, because the spinner already clamps the value to the range.
            var ok = new Button { Text = "OK", Left = 152, Top = 66, Width = 75, DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "Отмена", Left = 233, Top = 66, Width = 75, DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { label, _quantity, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public int Quantity
        {
            // The spinner keeps its default of zero decimal places, so the cast to int loses
            // nothing.
            get { return (int)_quantity.Value; }
        }
    }
}

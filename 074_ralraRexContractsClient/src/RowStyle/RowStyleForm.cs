/*
 * Dialog that edits three optional row colors, with one check box and one swatch button per
 * execution state, and converts them to and from ContractsColorsInfo. Index 0 is fulfilled, 1
 * unfulfilled and 2 overfulfilled in every array and helper. Clicking a swatch opens a color
 * dialog, and choosing a color also ticks its box.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.Contracts.Client.RowStyle
{
    /// <summary>
    /// Настройка цветов строк списка договоров по выполнению (выполнен, не выполнен,
    /// перевыполнен). Цвет без галочки не задан: такие строки не окрашиваются.
    /// </summary>
    public class RowStyleForm : Form
    {
        /// <summary>
        /// Parallel arrays: checks[i] and swatches[i] belong to the same state. Rows are 32 pixels
        /// apart, so the third check box sits at y = 14 + 2 * 32 = 78.
        /// </summary>
        private readonly CheckBox[] checks = new CheckBox[3];
        private readonly Button[] swatches = new Button[3];

        public RowStyleForm()
        {
            string[] captions = { "Выполнен", "Не выполнен", "Перевыполнен" };
            for (int i = 0; i < 3; i++)
            {
                checks[i] = new CheckBox { Text = captions[i], AutoSize = true, Location = new Point(12, 14 + i * 32) };
                var swatch = swatches[i] = new Button { Location = new Point(160, 10 + i * 32), Size = new Size(90, 24), BackColor = Color.White };
                // The box is copied into a loop local so the click handler keeps this row's
                // controls. Capturing i instead would read 3 once the loop has ended.
                var check = checks[i];
                swatch.Click += (s, e) => PickColor(swatch, check);
            }

            var bOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(94, 110) };
            var bCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Location = new Point(175, 110) };

            Text = "Цвета строк контрактов";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(262, 144);
            AcceptButton = bOK;
            CancelButton = bCancel;
            Controls.AddRange(checks);
            Controls.AddRange(swatches);
            Controls.Add(bOK);
            Controls.Add(bCancel);
        }

        /// <summary>
        /// Настройки цветов; null - цвета не заданы
        /// </summary>
        public ContractsColorsInfo Info
        {
            get
            {
                // When any box is ticked, the unticked slots still come back as null members.
                if (!checks[0].Checked && !checks[1].Checked && !checks[2].Checked)
                    return null;
                return new ContractsColorsInfo
                {
                    Fulfilled = GetColor(0),
                    Unfulfilled = GetColor(1),
                    Overfulfilled = GetColor(2),
                };
            }
            set
            {
                // A null value unticks all three boxes and resets the swatches to white.
                SetColor(0, value == null ? null : value.Fulfilled);
                SetColor(1, value == null ? null : value.Unfulfilled);
                SetColor(2, value == null ? null : value.Overfulfilled);
            }
        }

        private ColorInfo GetColor(int i)
        {
            // The color is stored as a 32-bit ARGB integer, and SetColor rebuilds it with
            // Color.FromArgb, so the round trip keeps alpha too.
            return checks[i].Checked ? new ColorInfo { Argb = swatches[i].BackColor.ToArgb() } : null;
        }

        private void SetColor(int i, ColorInfo color)
        {
            checks[i].Checked = color != null;
            swatches[i].BackColor = color != null ? Color.FromArgb(color.Argb) : Color.White;
        }

        private void PickColor(Button swatch, CheckBox check)
        {
            using (var dialog = new ColorDialog { Color = swatch.BackColor })
            {
                // Cancelling the dialog leaves both the swatch and its box unchanged.
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                swatch.BackColor = dialog.Color;
                check.Checked = true;
            }
        }
    }
}

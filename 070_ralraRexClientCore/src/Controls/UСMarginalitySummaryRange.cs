/*
 * Edits one marginality range with two numeric bound fields, a combo box of ColorValueImage values
 * and a remove button. Edits are written straight into the held MarginalitySummaryRange.
 * Object2Control reloads every field while the loading flag is set, so those assignments neither
 * write back nor raise ChangeUpEvent. Only upper-bound changes and remove clicks reach the owner
 * as events. Control2Object copies the fields into a given range object on request.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.Client.Core.Constants;

namespace ralraRex.Client.Core.Controls
{
    /// <summary>
    /// Один диапазон маржинальности: границы (нижняя правится только у первого диапазона) и цвет
    /// отметки. Изменение верхней границы и удаление диапазона сообщаются событиями.
    /// </summary>
    public class UСMarginalitySummaryRange : UserControl
    {
        private readonly NumericUpDown numDown = new NumericUpDown();
        private readonly NumericUpDown numUp = new NumericUpDown();
        private readonly ComboBox cbColor = new ComboBox();
        private readonly Button btnRemove = new Button();
        /// <summary>
        /// True only while Object2Control fills the fields; the change handlers skip their writes
        /// while it is set.
        /// </summary>
        private bool loading;

        public UСMarginalitySummaryRange(MarginalitySummaryRange range)
        {
            MarginalitySummaryRange = range;
            // The layout uses fixed coordinates in a 420-pixel row: lower field at x 25, upper at
            // 137, combo at 230 and button at 365.
            Size = new Size(420, 28);

            var lblFrom = new Label { Text = "от", Location = new Point(3, 6), AutoSize = true };
            InitNumeric(numDown, 25);
            var lblTo = new Label { Text = "до", Location = new Point(115, 6), AutoSize = true };
            InitNumeric(numUp, 137);
            numUp.ValueChanged += numUp_ValueChanged;
            numDown.ValueChanged += numDown_ValueChanged;

            cbColor.DropDownStyle = ComboBoxStyle.DropDownList;
            cbColor.SetBounds(230, 3, 130, 21);
            // The items are the enum values themselves, so SelectedItem casts straight back to
            // ColorValueImage.
            foreach (MarginalitySummaryRange.ColorValueImage color in Enum.GetValues(typeof(MarginalitySummaryRange.ColorValueImage)))
                cbColor.Items.Add(color);
            cbColor.SelectedIndexChanged += cbColor_SelectedIndexChanged;

            btnRemove.Text = "Удалить";
            btnRemove.SetBounds(365, 2, 52, 23);
            btnRemove.Click += (sender, e) => { if (RemoveEvent != null) RemoveEvent(this, EventArgs.Empty); };

            Controls.AddRange(new Control[] { lblFrom, numDown, lblTo, numUp, cbColor, btnRemove });
        }

        /// <summary>Диапазон, который показывает элемент (меняется вместе с ним).</summary>
        public MarginalitySummaryRange MarginalitySummaryRange { get; private set; }

        /// <summary>Пользователь удаляет диапазон.</summary>
        public event EventHandler RemoveEvent;

        /// <summary>Изменилась верхняя граница диапазона.</summary>
        public event EventHandler ChangeUpEvent;

        public void Object2Control(MarginalitySummaryRange range)
        {
            MarginalitySummaryRange = range;
            loading = true;
            try
            {
                // NumericUpDown throws when Value falls outside Minimum..Maximum, so values are
                // clamped first. For example, a stored Up of 250000 shows as 100000, while the
                // range keeps 250000 until a change writes back.
                numDown.Value = Clamp(numDown, range.Down);
                numUp.Value = Clamp(numUp, range.Up);
                numDown.Enabled = !range.IsDownReadOnly;
                // A stored number that is not a defined enum value shows as None. The int cast
                // truncates any fraction of ColorValue.
                var color = Enum.IsDefined(typeof(MarginalitySummaryRange.ColorValueImage), (int)range.ColorValue)
                    ? (MarginalitySummaryRange.ColorValueImage)(int)range.ColorValue
                    : MarginalitySummaryRange.ColorValueImage.None;
                cbColor.SelectedItem = color;
            }
            finally
            {
                loading = false;
            }
        }

        public void Control2Object(MarginalitySummaryRange range)
        {
            range.Down = numDown.Value;
            range.Up = numUp.Value;
            // With no selection the color is stored as None. The read-only flag is derived from
            // whether the lower field is enabled.
            range.ColorValue = cbColor.SelectedItem == null ? (decimal)MarginalitySummaryRange.ColorValueImage.None : (int)(MarginalitySummaryRange.ColorValueImage)cbColor.SelectedItem;
            range.IsDownReadOnly = !numDown.Enabled;
        }

        private static void InitNumeric(NumericUpDown numeric, int left)
        {
            numeric.DecimalPlaces = 2;
            numeric.Minimum = -100000;
            numeric.Maximum = 100000;
            numeric.SetBounds(left, 3, 85, 20);
        }

        private static decimal Clamp(NumericUpDown numeric, decimal value)
        {
            // Applying Min and then Max keeps the value within [-100000, 100000]; for example,
            // -120000 becomes -100000.
            return Math.Max(numeric.Minimum, Math.Min(numeric.Maximum, value));
        }

        private void numUp_ValueChanged(object sender, EventArgs e)
        {
            if (loading)
                return;
            // The range is updated before the event fires, so handlers read the new upper bound
            // from MarginalitySummaryRange.
            MarginalitySummaryRange.Up = numUp.Value;
            if (ChangeUpEvent != null)
                ChangeUpEvent(this, EventArgs.Empty);
        }

        private void numDown_ValueChanged(object sender, EventArgs e)
        {
            // A lower-bound change is stored without raising any event.
            if (!loading)
                MarginalitySummaryRange.Down = numDown.Value;
        }

        private void cbColor_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!loading && cbColor.SelectedItem != null)
                MarginalitySummaryRange.ColorValue = (int)(MarginalitySummaryRange.ColorValueImage)cbColor.SelectedItem;
        }
    }
}

/*
 * Edits a whole-number setting in a NumericUpDown limited to the setting's MinValue..MaxValue.
 * UCSysOptionFloat derives from it and overrides parsing and saving.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.BusinessObjects;

namespace ralraRex.Dictionary.Client.Constants
{
    /// <summary>
    /// Редактор целочисленной настройки в границах MinValue..MaxValue из её свойств.
    /// </summary>
    public class UCSysOptonInt : UserControl, ISysOptionEditor
    {
        protected NumericUpDown numValue;

        public UCSysOptonInt()
        {
            numValue = new NumericUpDown { Location = new Point(3, 3), Size = new Size(120, 20), Name = "numValue" };
            Controls.Add(numValue);
            Name = "UCSysOptonInt";
            Size = new Size(200, 30);
        }

        public UserControl Control { get { return this; } }

        public Exception ValidateValues()
        {
            return null;
        }

        public virtual void Object2Control(SYS_OPTION item)
        {
            numValue.Minimum = item.Property.MinValue;
            // Keeps Maximum from falling below Minimum: MinValue 5 with MaxValue 0 gives the range
            // 5..5.
            numValue.Maximum = Math.Max(item.Property.MinValue, item.Property.MaxValue);
            // The value is clamped because NumericUpDown rejects a Value outside its range.
            // Unparsable text becomes 0, and with a range of 1..10 that 0 becomes 1.
            numValue.Value = Math.Min(numValue.Maximum, Math.Max(numValue.Minimum, ParseValue(item.VALUE)));
        }

        public virtual void Control2Object(SYS_OPTION item)
        {
            // The cast drops any fraction, so only whole numbers are stored.
            item.VALUE = ((long)numValue.Value).ToString();
            item.DISPLAY_VALUE = item.VALUE;
        }

        protected virtual decimal ParseValue(string value)
        {
            long result;
            return long.TryParse(value, out result) ? result : 0;
        }
    }
}

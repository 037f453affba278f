/*
 * A TextBox that keeps a decimal value and its text in step through a NumericBehavior: typed
 * characters go to behavior.Insert, edited text is parsed back with TryParse, and every assignment
 * to Value is clamped by Bound and redrawn with Format. The updating flag breaks the loop between
 * text and value: while code writes the text, OnTextChanged does not parse it, and while a parsed
 * value is stored, ShowValue leaves the text under the caret alone. Settings properties write into
 * behavior.Settings and call OnSettingsChanged, which re-applies bound and format to the current
 * value. In AutoDecimalInsert mode keys build the number digit by digit instead.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ralraRex.CommonEx.Controls
{
    /// <summary>
    /// Поле ввода числа: пропускает только то, что даёт число по правилам (Behavior.Settings:
    /// знаки после запятой, знак, наибольшее значение), держит значение Value в этих пределах и
    /// при выходе из поля показывает его с разделителями.
    /// </summary>
    public class ralraRexNumericBox : TextBox
    {
        private readonly NumericBehavior behavior = new NumericBehavior();
        private decimal value;
        private bool updating;
        private TypingMode typingMode = TypingMode.Normal;

        public ralraRexNumericBox()
        {
            // After any settings change the current value is passed back through Value, so it is
            // bounded again and redrawn in the new format.
            behavior.SettingsChanged += delegate { Value = value; ShowValue(); };
            TextAlign = HorizontalAlignment.Right;
            ShowValue();
        }

        /// <summary>
        /// Значение изменилось (при наборе или присвоении Value).
        /// </summary>
        public event EventHandler ValueChanged;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public NumericBehavior Behavior
        {
            get { return behavior; }
        }

        [DefaultValue(2)]
        public int DecimalPlaces
        {
            get { return behavior.Settings.DecimalPlaces; }
            set
            {
                // Clamped to 0..28 before the byte cast, 28 being the largest scale a decimal can
                // hold; for example -3 becomes 0 and 40 becomes 28.
                behavior.Settings.DecimalPlaces = (byte)Math.Max(0, Math.Min(value, 28));
                behavior.OnSettingsChanged();
            }
        }

        public char DecimalSeparator
        {
            get { return behavior.Settings.DecimalSeparator; }
            set
            {
                char old = behavior.Settings.DecimalSeparator;
                behavior.Settings.DecimalSeparator = value;
                // прежний разделитель тоже можно вводить
                if (old != value && old != '\0' && behavior.Settings.AlternativeSeparators.IndexOf(old) < 0)
                    behavior.Settings.AlternativeSeparators += old;
                behavior.OnSettingsChanged();
            }
        }

        public char ThousandSeparator
        {
            get { return behavior.Settings.ThousandSeparator; }
            set
            {
                behavior.Settings.ThousandSeparator = value;
                behavior.OnSettingsChanged();
            }
        }

        /// <summary>
        /// Только неотрицательные значения.
        /// </summary>
        public bool Positive
        {
            get { return !behavior.Settings.AllowNegative; }
            set
            {
                behavior.Settings.AllowNegative = !value;
                behavior.OnSettingsChanged();
            }
        }

        /// <summary>
        /// Поле можно оставить пустым; значение пустого поля 0.
        /// </summary>
        public bool Nullable
        {
            get { return behavior.Settings.Nullable; }
            // Unlike the other settings this one does not call OnSettingsChanged, so the text is
            // not redrawn until the next ShowValue.
            set { behavior.Settings.Nullable = value; }
        }

        public TypingMode TypingMode
        {
            get { return typingMode; }
            set { typingMode = value; }
        }

        [Browsable(false)]
        public bool IsEmpty
        {
            // Blank or whitespace-only text counts as empty.
            get { return Text.Trim().Length == 0; }
        }

        public decimal Value
        {
            get { return value; }
            set
            {
                // The value is bounded first and compared with the stored one after bounding, so
                // assigning an out-of-range number that bounds to the current value raises no
                // ValueChanged; the text is redrawn either way.
                decimal bounded = behavior.Bound(value);
                bool changed = bounded != this.value;
                this.value = bounded;
                ShowValue();
                if (changed)
                    OnValueChanged(EventArgs.Empty);
            }
        }

        protected virtual void OnValueChanged(EventArgs e)
        {
            if (ValueChanged != null)
                ValueChanged(this, e);
        }

        private void ShowValue()
        {
            // Re-entry guard: while text is being written from code, or while a typed value is
            // being stored, the text is left as it is.
            if (updating)
                return;
            updating = true;
            try
            {
                // The box stays blank only when Nullable is on, the value is 0 and the text is
                // already blank; in every other case the formatted value is written.
                base.Text = Nullable && value == 0 && IsEmpty ? string.Empty : behavior.Format(value);
            }
            finally
            {
                updating = false;
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            if (!updating)
            {
                decimal parsed;
                // Text that does not parse leaves Value unchanged and the text as typed.
                if (behavior.TryParse(Text, out parsed))
                {
                    // The flag is raised around the assignment so that Value's call to ShowValue
                    // does not replace what the user is typing with the formatted form.
                    updating = true;
                    try
                    {
                        Value = parsed;
                    }
                    finally
                    {
                        updating = false;
                    }
                }
            }
            base.OnTextChanged(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Base handlers run first, so a KeyPress subscriber that sets Handled turns off all
            // the numeric handling below.
            base.OnKeyPress(e);
            if (e.Handled || ReadOnly)
                return;

            if (typingMode == TypingMode.AutoDecimalInsert)
            {
                TypeDigitByDigit(e);
                return;
            }
            // Control characters such as Backspace are left to the text box; the edit that results
            // then goes through OnTextChanged.
            if (char.IsControl(e.KeyChar))
                return;

            // The key is always swallowed; when Insert returns null the character is refused and
            // the text stays as it was.
            e.Handled = true;
            int start = SelectionStart;
            string text = behavior.Insert(Text, start, SelectionLength, e.KeyChar);
            if (text == null)
                return;
            Text = text;
            // The caret goes just past the inserted character, capped at the text length.
            SelectionStart = Math.Min(text.Length, start + 1);
            SelectionLength = 0;
        }

        /// <summary>
        /// Ввод как на калькуляторе: цифра сдвигает число влево, Backspace - вправо.
        /// </summary>
        private void TypeDigitByDigit(KeyPressEventArgs e)
        {
            // Works in whole units of the last decimal place. With DecimalPlaces 2 and value
            // 12.34: scale 100, units 1234; typing 5 gives 12345, that is 123.45, while Backspace
            // gives 123, that is 1.23.
            decimal scale = 1m;
            for (int i = 0; i < DecimalPlaces; i++)
                scale *= 10m;
            decimal units = Math.Truncate(Math.Abs(value) * scale);
            if (char.IsDigit(e.KeyChar))
                units = units * 10 + (e.KeyChar - '0');
            else if (e.KeyChar == '\b')
                units = Math.Truncate(units / 10);
            else if (char.IsControl(e.KeyChar))
                return;
            e.Handled = true;
            decimal next = units / scale;
            // Only the upper limit is checked here; a digit that would pass MaxValue is dropped.
            if (next > behavior.Settings.MaxValue)
                return;
            // Units were built from the absolute value, so the sign of the current value is put
            // back.
            Value = value < 0 ? -next : next;
            ShowValue();
            // The caret moves to the end, where the next digit enters.
            SelectionStart = Text.Length;
        }

        protected override void OnLeave(EventArgs e)
        {
            // Leaving the field redraws the value in full format, replacing any partial text still
            // typed.
            ShowValue();
            base.OnLeave(e);
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            // SelectAll is posted instead of called, so it runs after the mouse click that gave
            // focus, which would otherwise reset the selection; BeginInvoke needs a handle.
            if (IsHandleCreated)
                BeginInvoke(new MethodInvoker(SelectAll));
        }
    }
}

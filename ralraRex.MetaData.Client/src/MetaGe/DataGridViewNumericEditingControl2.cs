/*
 * Editing box for DataGridViewNumericCell2 that lets its NumericBehavior decide about each typed
 * character before it reaches the text.
 */
using System.Windows.Forms;
using ralraRex.CommonEx.Controls;
using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.MetaData.MetaGe
{
    /// <summary>
    /// Поле правки ячейки DataGridViewNumericCell2: принимает только то, что допускают правила
    /// ячейки.
    /// </summary>
    public class DataGridViewNumericEditingControl2 : DataGridViewNumericEditingControl
    {
        private NumericBehavior behavior = new NumericBehavior();

        /// <summary>Правила ввода (их ставит ячейка).</summary>
        public NumericBehavior Behavior
        {
            get { return behavior; }
            set { behavior = value ?? new NumericBehavior(); }
        }

        /// <summary>Число в поле (с форматом правил).</summary>
        public void SetValue(decimal value)
        {
            Text = behavior.Format(value);
            SelectAll();
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Control characters such as Backspace go to the base handling unchanged.
            if (char.IsControl(e.KeyChar))
                return;
            // Insert gives the text that would result from the key, or null when the rules reject
            // it; a rejected key is swallowed.
            string text = behavior.Insert(Text, SelectionStart, SelectionLength, e.KeyChar);
            if (text == null)
            {
                e.Handled = true;
                return;
            }
            // The caret goes just past the typed character, limited to the new length; for
            // example, it moves from 2 to 3.
            int caret = SelectionStart + 1;
            Text = text;
            SelectionStart = System.Math.Min(caret, Text.Length);
            e.Handled = true;
        }
    }
}

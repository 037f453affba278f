using System;
using System.Windows.Forms;

namespace ralraRex.CommonEx.Controls
{
    /// <summary>
    /// Делает поле ввода полем выбора: Enter, F4 или двойной щелчок просят выбрать значение
    /// (Select), Delete (и Backspace в поле только для чтения) - очистить его (Clear).
    /// </summary>
    public class SelectBehavior : IDisposable
    {
        private readonly TextBox textBox;

        public SelectBehavior(TextBox textBox)
        {
            if (textBox == null)
                throw new ArgumentNullException("textBox");
            this.textBox = textBox;
            textBox.KeyDown += TextBoxKeyDown;
            textBox.DoubleClick += TextBoxDoubleClick;
        }

        public event EventHandler Select;

        public event EventHandler Clear;

        protected TextBox TextBox
        {
            get { return textBox; }
        }

        protected virtual void OnSelect(EventArgs e)
        {
            if (Select != null)
                Select(this, e);
        }

        protected virtual void OnClear(EventArgs e)
        {
            if (Clear != null)
                Clear(this, e);
        }

        private void TextBoxKeyDown(object sender, KeyEventArgs e)
        {
            if (!textBox.Enabled || e.Alt || e.Control)
                return;
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.F4)
            {
                e.Handled = e.SuppressKeyPress = true;
                OnSelect(EventArgs.Empty);
            }
            else if (e.KeyCode == Keys.Delete || (e.KeyCode == Keys.Back && textBox.ReadOnly))
            {
                e.Handled = e.SuppressKeyPress = true;
                OnClear(EventArgs.Empty);
            }
        }

        private void TextBoxDoubleClick(object sender, EventArgs e)
        {
            if (textBox.Enabled)
                OnSelect(EventArgs.Empty);
        }

        public void Dispose()
        {
            textBox.KeyDown -= TextBoxKeyDown;
            textBox.DoubleClick -= TextBoxDoubleClick;
        }
    }
}

/*
 * Wraps a text box docked to fill and a narrow "..." button docked right into one control, so a
 * form can treat the pair as a single input. Key, key-press and text-change events of the inner
 * box are raised again as this control's own, a button click becomes ButtonClick, and Text,
 * ReadOnly and the auto-complete settings read and write the inner box directly.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ralraRex.CommonEx.Controls
{
    /// <summary>
    /// Поле ввода с кнопкой "..." справа (например, выбор файла): нажатие кнопки поднимает
    /// ButtonClick, клавиши поля передаются как клавиши самого элемента.
    /// </summary>
    public class TextBoxButton : UserControl
    {
        private readonly TextBox textBox;
        private readonly Button button;

        public TextBoxButton()
        {
            textBox = new TextBox { Dock = DockStyle.Fill };
            // TabStop is off, so Tab skips the button and moves from the text box to the next
            // control on the form.
            button = new Button { Dock = DockStyle.Right, Width = 24, Text = "...", TabStop = false };
            Controls.Add(textBox);
            Controls.Add(button);
            // The height comes from the box's preferred height for the current font, so the
            // fill-docked box shows exactly one line.
            Height = textBox.PreferredHeight;

            // Each forwarder goes through an On* method, so handlers on this control and overrides
            // of those methods see the inner box's events with this control as the sender.
            button.Click += delegate { OnButtonClick(EventArgs.Empty); };
            textBox.KeyDown += delegate(object sender, KeyEventArgs e) { OnKeyDown(e); };
            textBox.KeyPress += delegate(object sender, KeyPressEventArgs e) { OnKeyPress(e); };
            textBox.TextChanged += delegate { OnTextChanged(EventArgs.Empty); };
        }

        public event EventHandler ButtonClick;

        protected virtual void OnButtonClick(EventArgs e)
        {
            if (ButtonClick != null)
                ButtonClick(this, e);
        }

        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            // Text lives only in the inner box; the base control's text is never set here, so
            // TextChanged comes solely from the forwarding above.
            get { return textBox.Text; }
            set { textBox.Text = value; }
        }

        public AutoCompleteMode AutoCompleteMode
        {
            get { return textBox.AutoCompleteMode; }
            set { textBox.AutoCompleteMode = value; }
        }

        public AutoCompleteSource AutoCompleteSource
        {
            get { return textBox.AutoCompleteSource; }
            set { textBox.AutoCompleteSource = value; }
        }

        public bool ReadOnly
        {
            get { return textBox.ReadOnly; }
            set { textBox.ReadOnly = value; }
        }

        public TextBox TextBox
        {
            get { return textBox; }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            // Focus that lands on the container is handed on to the inner box, so typing works at
            // once.
            textBox.Focus();
        }
    }
}

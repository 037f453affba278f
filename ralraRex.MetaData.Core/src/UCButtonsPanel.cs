/*
 * Provides an OK and Cancel pair kept at the right edge of the control and centred vertically. OK
 * only raises ButtonOkClick, which leaves validating and closing to the host. Cancel closes the
 * enclosing form with DialogResult.Cancel on its own.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Панель кнопок диалога: «ОК» (ButtonOkClick) и «Отмена», которая закрывает форму с
    /// результатом Cancel.
    /// </summary>
    public class UCButtonsPanel : UserControl
    {
        private readonly Button buttonOk;
        private readonly Button buttonCancel;

        public UCButtonsPanel()
        {
            buttonOk = new Button();
            buttonCancel = new Button();
            // The ampersand makes the next letter an Alt access key.
            buttonOk.Text = "&ОК";
            buttonCancel.Text = "&Отмена";
            buttonOk.Size = buttonCancel.Size = new Size(90, 25);
            buttonOk.Anchor = buttonCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttonOk.Click += ButtonOk_Click;
            buttonCancel.Click += ButtonCancel_Click;
            Controls.Add(buttonOk);
            Controls.Add(buttonCancel);
            Size = new Size(300, 35);
            // Places the buttons for the initial size; OnResize repeats this whenever the control
            // is resized.
            LayoutButtons();
        }

        /// <summary>
        /// Нажата кнопка «ОК».
        /// </summary>
        public event EventHandler ButtonOkClick;

        [Browsable(false)]
        public Button ButtonOk
        {
            get { return buttonOk; }
        }

        [Browsable(false)]
        public Button ButtonCancel
        {
            get { return buttonCancel; }
        }

        /// <summary>
        /// Текст первой кнопки («ОК»).
        /// </summary>
        public string TextButton1
        {
            get { return buttonOk.Text; }
            set { buttonOk.Text = value; }
        }

        /// <summary>
        /// Текст второй кнопки («Отмена»).
        /// </summary>
        public string TextButton2
        {
            get { return buttonCancel.Text; }
            set { buttonCancel.Text = value; }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            LayoutButtons();
        }

        private void LayoutButtons()
        {
            // The buttons sit 6 px apart and 6 px from the right edge, centred vertically. E.g. at
            // 300x35 with 90x25 buttons: top 5, Cancel at x 204, OK at x 108. A panel shorter than
            // a button gives top 0.
            int top = Math.Max(0, (Height - buttonOk.Height) / 2);
            buttonCancel.Location = new Point(Width - buttonCancel.Width - 6, top);
            buttonOk.Location = new Point(buttonCancel.Left - buttonOk.Width - 6, top);
        }

        private void ButtonOk_Click(object sender, EventArgs e)
        {
            // With no subscriber the click does nothing.
            if (ButtonOkClick != null)
                ButtonOkClick(this, e);
        }

        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            Form form = FindForm();
            // Outside a form there is nothing to close, so the click is ignored.
            if (form == null)
                return;
            form.DialogResult = DialogResult.Cancel;
            form.Close();
        }
    }
}

/*
 * Small tool window holding a single-day MonthCalendar. Once it closes with OK, SelectedDate gives
 * the chosen day without its time part.
 */
using System;
using System.Windows.Forms;

namespace ralraRex.Controls.Controls
{
    /// <summary>
    /// Выпадающий календарь поля даты (ralraRexButtonDateTimePicker): выбор дня закрывает окно
    /// с DialogResult.OK, Escape - с Cancel.
    /// </summary>
    public class frmDateTimePicker : Form
    {
        private readonly MonthCalendar calendar = new MonthCalendar();

        public frmDateTimePicker()
        {
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            // With a manual start position the caller must set Location before showing; otherwise
            // the window opens wherever Location was left.
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            // KeyPreview sends keys to OnKeyDown even while the calendar has focus, which is what
            // makes Escape and Enter work.
            KeyPreview = true;
            Text = "Дата";
            calendar.MaxSelectionCount = 1;
            calendar.Location = new System.Drawing.Point(0, 0);
            calendar.DateSelected += (s, e) =>
            {
                DialogResult = DialogResult.OK;
                Close();
            };
            Controls.Add(calendar);
            ClientSize = calendar.Size;
        }

        public DateTime SelectedDate
        {
            get { return calendar.SelectionStart.Date; }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                DialogResult = DialogResult.Cancel;
                Close();
            }
            else if (e.KeyCode == Keys.Enter)
            {
                // Enter accepts the date currently highlighted in the calendar without a mouse
                // click.
                DialogResult = DialogResult.OK;
                Close();
            }
            // The base call comes after closing so that KeyDown subscribers still receive the key.
            base.OnKeyDown(e);
        }
    }
}

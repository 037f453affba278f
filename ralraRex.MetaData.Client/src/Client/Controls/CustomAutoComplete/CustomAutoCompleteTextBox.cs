/*
 * Text box that shows a drop-down of suggestions while the user types. Each text change made while
 * the box is focused and editable passes the current text to the Search handler. At most
 * MaxSuggestions results go into a ListBox, which is attached to the containing form and placed
 * just under the box. A click on an item, or Enter, copies the selected item into the text. The
 * selecting flag stops that programmatic change from reopening the list, and arrow keys, Escape
 * and leaving the box steer or hide it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ralraRex.MetaData.Client.Controls.CustomAutoComplete
{
    /// <summary>
    /// Поле с подсказками: при вводе подсказки даёт обработчик Search, выбранная подсказка
    /// подставляется в поле.
    /// </summary>
    public class CustomAutoCompleteTextBox : TextBox
    {
        /// <summary>
        /// Owned by this control and disposed with it, but parented to the form so it can overlap
        /// neighbouring controls.
        /// </summary>
        private readonly ListBox list = new ListBox();
        /// <summary>
        /// True only while AcceptSuggestion writes Text, so OnTextChanged ignores that change.
        /// </summary>
        private bool selecting;

        public CustomAutoCompleteTextBox()
        {
            list.Visible = false;
            list.TabStop = false;
            list.IntegralHeight = true;
            list.Click += (s, e) => AcceptSuggestion();
        }

        /// <summary>Подсказки для введённого текста.</summary>
        public event SearchByKeyDelegate Search;

        /// <summary>Сколько подсказок показывать.</summary>
        public int MaxSuggestions { get; set; } = 10;

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            // Text set from code while the box is unfocused or read-only opens no suggestions.
            if (selecting || ReadOnly || !Focused)
                return;
            ShowSuggestions();
        }

        private void ShowSuggestions()
        {
            SearchByKeyDelegate search = Search;
            // With no handler or empty text there are no items, so the list is hidden below.
            IEnumerable<string> found = search == null || Text.Length == 0 ? null : search(this, Text);
            list.Items.Clear();
            if (found != null)
            {
                foreach (string item in found)
                {
                    // Enumeration stops once MaxSuggestions items are taken, so a lazily produced
                    // sequence is not read further; with the default 10, an eleventh result is
                    // never requested.
                    if (list.Items.Count >= MaxSuggestions)
                        break;
                    list.Items.Add(item);
                }
            }
            if (list.Items.Count == 0 || FindForm() == null)
            {
                list.Visible = false;
                return;
            }
            Form form = FindForm();
            if (list.Parent != form)
                form.Controls.Add(list);
            // The list is a child of the form, so the box location is converted from its parent's
            // coordinates to the form's.
            System.Drawing.Point location = form.PointToClient(Parent.PointToScreen(Location));
            // Height is one item height per item plus a small border. For example, 3 items with
            // ItemHeight 13 give 13*3+4 = 43 pixels, placed right under the box at the same width.
            list.SetBounds(location.X, location.Y + Height, Width, list.ItemHeight * Math.Min(list.Items.Count, MaxSuggestions) + 4);
            list.BringToFront();
            list.Visible = true;
        }

        private void AcceptSuggestion()
        {
            if (list.SelectedItem == null)
                return;
            selecting = true;
            try
            {
                Text = list.SelectedItem.ToString();
                // The caret moves to the end of the accepted text.
                SelectionStart = Text.Length;
            }
            finally
            {
                selecting = false;
            }
            list.Visible = false;
            Focus();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (list.Visible)
            {
                // Down and Up stop at the ends of the list. With nothing selected (index -1), Down
                // selects the first item and Up does nothing.
                if (e.KeyCode == Keys.Down && list.SelectedIndex < list.Items.Count - 1)
                {
                    list.SelectedIndex++;
                    e.Handled = true;
                }
                else if (e.KeyCode == Keys.Up && list.SelectedIndex > 0)
                {
                    list.SelectedIndex--;
                    e.Handled = true;
                }
                else if (e.KeyCode == Keys.Enter && list.SelectedIndex >= 0)
                {
                    AcceptSuggestion();
                    e.Handled = true;
                }
                else if (e.KeyCode == Keys.Escape)
                {
                    list.Visible = false;
                    e.Handled = true;
                }
            }
            // The base handler runs even for keys handled here, so KeyDown subscribers still
            // receive them with Handled set.
            base.OnKeyDown(e);
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            // The list is hidden unless focus has moved into the list itself.
            if (!list.Focused)
                list.Visible = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                list.Dispose();
            base.Dispose(disposing);
        }
    }
}

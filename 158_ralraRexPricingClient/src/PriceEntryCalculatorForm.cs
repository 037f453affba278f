/*
 * Edits a pricing formula as text in a dialog. Initialize loads the formula into the text box and
 * into expr. Each button splices a token or a function template into the text at the caret by
 * putting it on the clipboard and pasting, which replaces whatever is selected. OK runs
 * NormalizeText over the text, stores the result in expr and closes with DialogResult.OK. Cancel
 * or Esc closes without touching expr, so it keeps the value Initialize gave it.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using ralraRex.MetaData.Client;
using ralraRex.Common;
using ralraRex.MetaData.Core;
using ralraRex.Controls;
using ralraRex.Controls.NewControls;
using ralraRex.Pricing.Compilation;
using ralraRex.Pricing.Server;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using System.Text.RegularExpressions;

namespace ralraRex.Pricing.Client
{
    public partial class PriceEntryCalculatorForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Holds the formula this dialog hands back. Callers should read it only after an OK
        /// result.
        /// </summary>
        public string expr = "";

        public PriceEntryCalculatorForm()
        {
            InitializeComponent();                      
        }

        private void Form_Closing(object sender, CancelEventArgs e)
        {
        }

        /// <summary>
        /// Must be called before the form is shown. The caret starts at position 0 with nothing
        /// selected.
        /// </summary>
        public void Initialize(string formula)
        {
            this.ralraRexTextEdit1.Text = formula;
            expr = formula;
            // The designer sets AllowFocus false on the buttons, so focus stays in the text box.
            // HideSelection false keeps the selection visible, and it is what the wrapping buttons
            // act on.
            this.ralraRexTextEdit1.Properties.HideSelection = false;
            this.ralraRexTextEdit1.Focus();
            this.ralraRexTextEdit1.SelectionLength = 0;
            this.ralraRexTextEdit1.SelectionStart = 0;
        }

        // Приводим выражение в порядок
        private void NormalizeText()
        {
            // Works in three passes: space out single-character operators, collapse runs of
            // spaces, then rejoin the known function names to their "(". For example,
            // "ЦИ*2+Окр(ЦР,2)" becomes " ЦИ * 2 + Окр( ЦР , 2 ) ".
            string s = this.ralraRexTextEdit1.Text;

            // Все скобки и операции выделяем пробелами
            StringBuilder sb = new StringBuilder();

            int i;
            for (i = 0; i < s.Length; i++)
            {
                // Only these seven characters get padded. Multi-character operators such as "==",
                // "&&" or ">=" pass through unchanged.
                if (s[i] == '+' || s[i] == '-' || s[i] == '*' || s[i] == '/' || s[i] == '(' || s[i] == ')' || s[i] == ',')
                {
                    sb.Append(" " + s[i].ToString() + " ");
                }
                else
                {
                    sb.Append(s[i]);
                }
            }
            s = sb.ToString();
            // Множественные пробелы - к одному
            sb = new StringBuilder();
            i = 0;

            while (i < s.Length)
            {
                if (s[i] == ' ')
                {
                    int j;

                    // Moves j to the first character that is not a space, so a whole run becomes
                    // one space.
                    for (j = i + 1; j < s.Length; j++)
                    {
                        if (s[j] != ' ') break;
                    }

                    sb.Append(' ');
                    i = j;
                }
                else
                {
                    sb.Append(s[i]);
                    i++;
                }
            }

            sb.Insert(0, ' ');
            sb.Append(' ');
            s = sb.ToString();

            // The character classes match each letter in either case, and the replacement writes
            // the canonical spelling. So "окр (" becomes "Окр(".
            s = System.Text.RegularExpressions.Regex.Replace(s, @"[Оо][Кк][Рр] \(", "Окр(");
            s = System.Text.RegularExpressions.Regex.Replace(s, @"[Мм][Ии][Нн] \(", "Мин(");
            s = System.Text.RegularExpressions.Regex.Replace(s, @"[Мм][Аа][Кк][Сс] \(", "Макс(");

            // Ensures exactly one leading and one trailing space, whatever the collapse and regex
            // passes left at the ends.
            s = " " + s.Trim() + " ";

            this.ralraRexTextEdit1.Text = s;
        }

        private void ralraRexButton22_Click(object sender, EventArgs e)
        {
        }

        private void PriceEntryCalculatorForm_KeyPress(object sender, KeyPressEventArgs e)
        {
            // With KeyPreview on, the form sees Enter first. Enter moves focus to OK instead of
            // submitting, so a second Enter presses the button.
            if (e.KeyChar == '\r')
            {
                e.Handled = true;
                btnOK.Focus();
            }

            // Character 27 is Esc. It cancels exactly as the Cancel button does.
            if (e.KeyChar == (char)27)
            {
                e.Handled = true;
                DialogResult = System.Windows.Forms.DialogResult.Cancel;
                Close();
            }
        }

        private void ralraRexButton21_Click(object sender, EventArgs e)
        {
            int start = this.ralraRexTextEdit1.SelectionStart;
            int len = this.ralraRexTextEdit1.SelectionLength;
            // Paste replaces the selection, so the selected text is wrapped as the first argument.
            // This also overwrites the user's clipboard.
            Clipboard.SetText(" Окр( " + this.ralraRexTextEdit1.SelectedText + ", )");
            this.ralraRexTextEdit1.Paste();
            this.ralraRexTextEdit1.Focus();
            // " Окр( " is 6 characters, so start + 6 + len + 1 puts the caret just past the comma,
            // ready for the precision. For example, with start 10 and "ЦР" selected, the caret
            // lands at 19.
            this.ralraRexTextEdit1.SelectionStart = start + 6 + len + 1;
            this.ralraRexTextEdit1.SelectionLength = 0;
        }

        private void onButtonItemClick(object sender, EventArgs e)
        {
            int start = this.ralraRexTextEdit1.SelectionStart;
            // Spaces keep the inserted name from fusing with neighbouring tokens. The sender must
            // be a ralraRexButton, or the null from "as" throws.
            Clipboard.SetText(" " + (sender as ralraRexButton).Text + " ");
            this.ralraRexTextEdit1.Paste();
            this.ralraRexTextEdit1.Focus();
            // The caret goes right after the inserted token. Paste has already removed the
            // selection, so start is still the insertion point.
            this.ralraRexTextEdit1.SelectionStart = start + (" " + (sender as ralraRexButton).Text + " ").Length;
            this.ralraRexTextEdit1.SelectionLength = 0;
        }

        //Скобки
        private void ralraRexButton20_Click(object sender, EventArgs e)
        {
            int start = this.ralraRexTextEdit1.SelectionStart;
            int len = this.ralraRexTextEdit1.SelectionLength;
            // Wraps the current selection in brackets, or inserts an empty pair if nothing is
            // selected.
            Clipboard.SetText(" ( " + this.ralraRexTextEdit1.SelectedText + " )");
            this.ralraRexTextEdit1.Paste();
            this.ralraRexTextEdit1.Focus();
            this.ralraRexTextEdit1.SelectionStart = start + 6 + len + 1;
            this.ralraRexTextEdit1.SelectionLength = 0;
        }

        private void onActionButtonClick(object sender, EventArgs e)
        {
            int start = this.ralraRexTextEdit1.SelectionStart;
            // Inserts the operator text padded with spaces, in the same way as the name buttons.
            Clipboard.SetText(" " + (sender as ralraRexButton).Text + " ");
            this.ralraRexTextEdit1.Paste();
            this.ralraRexTextEdit1.Focus();
            this.ralraRexTextEdit1.SelectionStart = start + (" " + (sender as ralraRexButton).Text + " ").Length;
            this.ralraRexTextEdit1.SelectionLength = 0;
        }

        private void ralraRexButton27_Click(object sender, EventArgs e)
        {
            int start = this.ralraRexTextEdit1.SelectionStart;
            int len = this.ralraRexTextEdit1.SelectionLength;
            // Wraps the selection as the first argument of a two-argument maximum.
            Clipboard.SetText(" Макс( " + this.ralraRexTextEdit1.SelectedText + ", )");
            this.ralraRexTextEdit1.Paste();
            this.ralraRexTextEdit1.Focus();
            this.ralraRexTextEdit1.SelectionStart = start + 6 + len + 1;
            this.ralraRexTextEdit1.SelectionLength = 0;
        }

        private void ralraRexButton28_Click(object sender, EventArgs e)
        {
            int start = this.ralraRexTextEdit1.SelectionStart;
            int len = this.ralraRexTextEdit1.SelectionLength;
            // " Мин( " is 6 characters, so the caret lands just past the comma, as with Окр.
            Clipboard.SetText(" Мин( " + this.ralraRexTextEdit1.SelectedText + ", )");
            this.ralraRexTextEdit1.Paste();
            this.ralraRexTextEdit1.Focus();
            this.ralraRexTextEdit1.SelectionStart = start + 6 + len + 1;
            this.ralraRexTextEdit1.SelectionLength = 0;
        }

        private void ralraRexButton29_Click(object sender, EventArgs e)
        {
            int start = this.ralraRexTextEdit1.SelectionStart;
            int len = this.ralraRexTextEdit1.SelectionLength;
            // The selection becomes the condition of the template. The two branches after "?" and
            // ":" are left empty.
            Clipboard.SetText("( " + this.ralraRexTextEdit1.SelectedText + " ? : )");
            this.ralraRexTextEdit1.Paste();
            this.ralraRexTextEdit1.Focus();
            this.ralraRexTextEdit1.SelectionStart = start + 6 + len + 1;
            this.ralraRexTextEdit1.SelectionLength = 0;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Normalizes before copying, so expr always gets the spaced-out form, never the raw
            // typed text.
            NormalizeText();
            expr = this.ralraRexTextEdit1.Text;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }

        private void ralraRexButton37_Click(object sender, EventArgs e)
        {
            int start = this.ralraRexTextEdit1.SelectionStart;
            // The button's Text is "&&&&", the designer escape that displays "&&". Reading Text
            // here would insert four ampersands, so the literal is written instead. 4 is the
            // length of " && ".
            Clipboard.SetText(" && ");
            this.ralraRexTextEdit1.Paste();
            this.ralraRexTextEdit1.Focus();
            this.ralraRexTextEdit1.SelectionStart = start + 4;
            this.ralraRexTextEdit1.SelectionLength = 0;
        }

        private void ralraRexButton40_Click(object sender, EventArgs e)
        {
            int start = ralraRexTextEdit1.SelectionStart;
            int len = ralraRexTextEdit1.SelectionLength;
            Clipboard.SetText(" Усечь( " + ralraRexTextEdit1.SelectedText + ", )");
            ralraRexTextEdit1.Paste();
            ralraRexTextEdit1.Focus();
            // " Усечь( " is 8 characters, so start + 8 + len + 1 puts the caret after the comma,
            // in the precision slot.
            ralraRexTextEdit1.SelectionStart = start + 8 + len + 1;
            ralraRexTextEdit1.SelectionLength = 0;
        }

        private void Denomenator_Click(object sender, EventArgs e)
        {
            int start = ralraRexTextEdit1.SelectionStart;
            int len = ralraRexTextEdit1.SelectionLength;
            // Inserts the button's own text, padded with spaces, as a standalone token.
            Clipboard.SetText(" " + (sender as ralraRexButton).Text + " ");
            ralraRexTextEdit1.Paste();
            ralraRexTextEdit1.Focus();
            ralraRexTextEdit1.SelectionStart = start + 8 + len + 1;
            ralraRexTextEdit1.SelectionLength = 0;
        }
    }
}

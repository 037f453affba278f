/*
 * A dialog for editing query text. The caller puts the current text in with Init, shows the form,
 * and reads Query back when the result is OK. The OK and Cancel buttons close the dialog only
 * through their DialogResult values, so neither needs a click handler. Escape maps to Cancel,
 * while Enter stays inside the text box because no accept button is set.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.GoodsDefect.Client
{
    /// <summary>
    /// Редактор текста запроса к источнику MS SQL: Init кладёт текущий текст, после "OK" он
    /// в Query.
    /// </summary>
    public class QueryEditForm : Form
    {
        private TextBox tbQuery;
        private Panel pBottom;
        private Button bOK;
        private Button bCancel;

        public QueryEditForm()
        {
            tbQuery = new TextBox();
            pBottom = new Panel();
            bOK = new Button();
            bCancel = new Button();
            pBottom.SuspendLayout();
            SuspendLayout();

            // AcceptsReturn and AcceptsTab let Enter and Tab insert line breaks and indentation
            // into the query instead of moving focus or pressing a button.
            tbQuery.AcceptsReturn = true;
            tbQuery.AcceptsTab = true;
            tbQuery.Dock = DockStyle.Fill;
            tbQuery.Font = new Font(FontFamily.GenericMonospace, 9F);
            tbQuery.Multiline = true;
            tbQuery.Name = "tbQuery";
            tbQuery.ScrollBars = ScrollBars.Both;
            // With word wrap off and both scroll bars on, long query lines stay on one line and
            // scroll sideways instead of wrapping.
            tbQuery.WordWrap = false;
            tbQuery.TabIndex = 0;

            // Both buttons are anchored top-right so they stay against the right edge of the
            // bottom panel when the dialog is resized; 382 + 75 + 6 gap = 463 is where Cancel
            // starts.
            bOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            bOK.DialogResult = DialogResult.OK;
            bOK.Location = new Point(382, 7);
            bOK.Name = "bOK";
            bOK.Size = new Size(75, 23);
            bOK.Text = "OK";

            bCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            bCancel.DialogResult = DialogResult.Cancel;
            bCancel.Location = new Point(463, 7);
            bCancel.Name = "bCancel";
            bCancel.Size = new Size(75, 23);
            bCancel.Text = "Отмена";

            pBottom.Controls.Add(bOK);
            pBottom.Controls.Add(bCancel);
            pBottom.Dock = DockStyle.Bottom;
            pBottom.Size = new Size(544, 37);

            CancelButton = bCancel;
            ClientSize = new Size(544, 320);
            Controls.Add(tbQuery);
            Controls.Add(pBottom);
            MinimizeBox = false;
            Name = "QueryEditForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Текст запроса";
            pBottom.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        public string Query
        {
            // This returns the live box text, so it should be read after ShowDialog returns OK;
            // after Cancel it still holds whatever was typed.
            get { return tbQuery.Text; }
        }

        public void Init(string query)
        {
            // A null query shows as an empty box.
            tbQuery.Text = query ?? string.Empty;
        }
    }
}

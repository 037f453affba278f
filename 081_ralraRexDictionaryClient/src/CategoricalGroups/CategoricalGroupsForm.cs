/*
 * Dialog that edits a categorical group's name and keywords, building its layout in code. Init
 * must be called before OK is pressed, because bOk_Click writes into the stored group and would
 * fail on null. OK requires a non-blank name, then copies the trimmed name and keywords into that
 * same object and closes with OK. Nothing is persisted here, so after an OK result the caller must
 * save the group. Cancel leaves the group exactly as Init received it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.Dictionary.BusinessObjects.CategoricalGroups;

namespace ralraRex.Dictionary.Client.CategoricalGroups
{
    /// <summary>
    /// Категориальная группа: наименование и ключевые слова. OK переносит их в переданную группу
    /// (сохраняет её вызывающий).
    /// </summary>
    public class CategoricalGroupsForm : Form
    {
        /// <summary>
        /// The caller's own object, changed in place only when OK succeeds.
        /// </summary>
        private CATEGORICAL_GROUP group;
        private readonly TextBox tbName = new TextBox();
        private readonly TextBox tbKeywords = new TextBox();

        public CategoricalGroupsForm()
        {
            Text = "Категориальная группа";
            ClientSize = new Size(440, 128);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;

            tbName.Location = new Point(110, 12);
            tbName.Size = new Size(318, 20);
            tbKeywords.Location = new Point(110, 39);
            tbKeywords.Size = new Size(318, 46);
            // AcceptsReturn stays off, so Enter in the keywords box presses OK instead of starting
            // a new line.
            tbKeywords.Multiline = true;
            var bOk = new Button { Text = "OK", Location = new Point(272, 96) };
            var bCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Location = new Point(353, 96) };
            bOk.Click += bOk_Click;
            Controls.Add(new Label { Text = "Наименование:", AutoSize = true, Location = new Point(12, 15) });
            Controls.Add(new Label { Text = "Ключевые слова:", AutoSize = true, Location = new Point(12, 42) });
            Controls.Add(tbName);
            Controls.Add(tbKeywords);
            Controls.Add(bOk);
            Controls.Add(bCancel);
            AcceptButton = bOk;
            CancelButton = bCancel;
        }

        /// <summary>Группа, которую правит форма</summary>
        public void Init(CATEGORICAL_GROUP categoricalGroup)
        {
            // The group is kept by reference; no copy is made.
            group = categoricalGroup;
            tbName.Text = group.NAME;
            tbKeywords.Text = group.KEYWORDS;
        }

        private void bOk_Click(object sender, EventArgs e)
        {
            // A name of only spaces counts as missing; the form stays open with focus on the name.
            if (string.IsNullOrWhiteSpace(tbName.Text))
            {
                MessageBox.Show(this, "Необходимо указать наименование.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                tbName.Focus();
                return;
            }
            group.NAME = tbName.Text.Trim();
            // Keywords are optional: an empty box stores an empty string.
            group.KEYWORDS = tbKeywords.Text.Trim();
            // Set only after the group has been updated, so an OK result always means the group
            // holds the new values.
            DialogResult = DialogResult.OK;
        }
    }
}

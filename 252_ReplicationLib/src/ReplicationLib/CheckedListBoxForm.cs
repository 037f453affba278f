/*
 * Dialog holding a CheckedListBox and a button panel; the caller fills the list and reads the
 * checked items through the exposed properties after ShowDialog. The anchors make the list grow
 * with the form while the buttons stay at the bottom right.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.CommonEx;
using ralraRex.MetaData.Core;

namespace ReplicationLib
{
    /// <summary>
    /// Диалог выбора отметками из списка; ОК закрывает его с DialogResult.OK.
    /// </summary>
    public class CheckedListBoxForm : BaseDialogForm
    {
        private readonly CheckedListBox checkedListBox;
        private readonly UCButtonsPanel ucButtonsPanel;

        public CheckedListBoxForm()
        {
            checkedListBox = new CheckedListBox();
            ucButtonsPanel = new UCButtonsPanel();

            // One click toggles a check instead of first selecting the row.
            checkedListBox.CheckOnClick = true;
            checkedListBox.Location = new Point(12, 12);
            checkedListBox.Size = new Size(460, 300);
            checkedListBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

            ucButtonsPanel.Location = new Point(172, 320);
            ucButtonsPanel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            ucButtonsPanel.ButtonOkClick += ucButtonsPanel_ButtonOkClick;

            ClientSize = new Size(484, 362);
            Controls.Add(checkedListBox);
            Controls.Add(ucButtonsPanel);
        }

        /// <summary>
        /// Exposes the list itself, so the caller adds items and reads CheckedItems directly.
        /// </summary>
        public CheckedListBox CheckedListBox
        {
            get { return checkedListBox; }
        }

        public UCButtonsPanel UcButtonsPanel
        {
            get { return ucButtonsPanel; }
        }

        private void ucButtonsPanel_ButtonOkClick(object sender, EventArgs e)
        {
            // Only the OK handler sets DialogResult.OK here, and Close follows so the modal loop
            // ends.
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}

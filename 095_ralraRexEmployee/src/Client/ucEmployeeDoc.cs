/*
 * Read-only panel that shows an employee's main identity document and hands editing to its owner.
 * Init fills three text boxes from the document, or blanks them for null. The "..." button raises
 * Editing with the stored document, and the owner enables or disables that button through
 * SetControlsState.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.Employee.BusinessObjects;

namespace ralraRex.Employee.Client
{
    /// <summary>
    /// Основной документ сотрудника в шапке карточки: вид, номер, кем и когда выдан; кнопка "..."
    /// вызывает Editing с документом (null - основного документа ещё нет).
    /// </summary>
    public class ucEmployeeDoc : UserControl
    {
        private readonly Label lblType = new Label { Text = "Документ", Location = new Point(3, 6), AutoSize = true };
        private readonly TextBox tbType = new TextBox { Location = new Point(90, 3), ReadOnly = true, Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right };
        private readonly Label lblNum = new Label { Text = "Номер", Location = new Point(3, 32), AutoSize = true };
        private readonly TextBox tbNum = new TextBox { Location = new Point(90, 29), ReadOnly = true, Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right };
        private readonly Label lblIssued = new Label { Text = "Выдан", Location = new Point(3, 58), AutoSize = true };
        private readonly TextBox tbIssued = new TextBox { Location = new Point(90, 55), ReadOnly = true, Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right };
        private readonly Button btnEdit = new Button { Text = "...", Size = new Size(26, 22), Anchor = AnchorStyles.Top | AnchorStyles.Right };
        private IDENTITY_DOC doc;

        public ucEmployeeDoc()
        {
            Size = new Size(388, 79);
            // The text boxes start at x=90 and leave 34 pixels for the button. With a width of
            // 388, each box is 388-90-34 = 264 wide, and right anchoring keeps that gap on resize.
            tbType.Width = tbNum.Width = tbIssued.Width = Width - 90 - 34;
            btnEdit.Location = new Point(Width - 30, 2);
            Controls.AddRange(new Control[] { lblType, tbType, lblNum, tbNum, lblIssued, tbIssued, btnEdit });
            btnEdit.Click += (sender, e) => OnEditing();
        }

        /// <summary>Начало редактирования основного документа</summary>
        public event CancelEditEventHandler Editing;

        public void Init(IDENTITY_DOC doc)
        {
            this.doc = doc;
            tbType.Text = doc == null ? string.Empty : doc.IDENTITY_DOC_TYPE;
            tbNum.Text = doc == null ? string.Empty : doc.DOC_NUM;
            // Issuer and date share one box, and a MinValue date is omitted. Trim removes the
            // leftover space: issuer "X" with no date shows "X", and a date with an empty issuer
            // loses its leading space.
            tbIssued.Text = doc == null ? string.Empty
                : string.Format("{0} {1}", doc.ISSUED_BY, doc.DATE_ISSUED == DateTime.MinValue ? string.Empty : doc.DATE_ISSUED.ToShortDateString()).Trim();
        }

        public void SetControlsState(bool canModify)
        {
            btnEdit.Enabled = canModify;
        }

        /// <summary>
        /// Editing is raised only when there is a subscriber. The argument carries the stored
        /// document, which is null before Init or when Init received null.
        /// </summary>
        private void OnEditing()
        {
            if (Editing != null)
                Editing(this, new CancelEditEventArgs(doc));
        }
    }
}

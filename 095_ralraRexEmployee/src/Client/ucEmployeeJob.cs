/*
 * Read-only panel that shows an employee's main job and organization and hands editing to its
 * owner. Init fills the two boxes, or blanks them for null, and the "..." button raises Editing
 * with the stored record.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.Employee.BusinessObjects;

namespace ralraRex.Employee.Client
{
    /// <summary>
    /// Основная должность сотрудника в шапке карточки: должность и организация, кнопка "..."
    /// вызывает Editing с должностью (null - основной должности ещё нет).
    /// </summary>
    public class ucEmployeeJob : UserControl
    {
        private readonly Label lblJob = new Label { Text = "Должность", Location = new Point(3, 6), AutoSize = true };
        private readonly TextBox tbJob = new TextBox { Location = new Point(90, 3), ReadOnly = true, Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right };
        private readonly Label lblContractor = new Label { Text = "Организация", Location = new Point(3, 32), AutoSize = true };
        private readonly TextBox tbContractor = new TextBox { Location = new Point(90, 29), ReadOnly = true, Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right };
        private readonly Button btnEdit = new Button { Text = "...", Size = new Size(26, 22), Anchor = AnchorStyles.Top | AnchorStyles.Right };
        private EMPLOYEE_JOB job;

        public ucEmployeeJob()
        {
            Size = new Size(369, 56);
            // Uses the same layout rule as the document panel: a width of 369 gives boxes
            // 369-90-34 = 245 pixels wide, leaving room for the button placed 30 pixels from the
            // right edge.
            tbJob.Width = tbContractor.Width = Width - 90 - 34;
            btnEdit.Location = new Point(Width - 30, 2);
            Controls.AddRange(new Control[] { lblJob, tbJob, lblContractor, tbContractor, btnEdit });
            btnEdit.Click += (sender, e) => OnEditing();
        }

        /// <summary>Начало редактирования основной должности</summary>
        public event CancelEditEventHandler Editing;

        public void Init(EMPLOYEE_JOB job)
        {
            this.job = job;
            tbJob.Text = job == null ? string.Empty : job.JOB;
            // A job saved without an organization has a null CONTRACTOR, which leaves this box
            // empty.
            tbContractor.Text = job == null ? string.Empty : job.CONTRACTOR;
        }

        public void SetControlsState(bool canModify)
        {
            btnEdit.Enabled = canModify;
        }

        /// <summary>
        /// Subscribers receive null in the argument when no record, or null, was passed to Init.
        /// </summary>
        private void OnEditing()
        {
            if (Editing != null)
                Editing(this, new CancelEditEventArgs(job));
        }
    }
}

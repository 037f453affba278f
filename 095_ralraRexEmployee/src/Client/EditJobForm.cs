/*
 * Dialog that edits one employee job record in place. Init copies the record into the job and
 * organization selectors and the default flag. Once a job is chosen, the OK handler writes them
 * back into the same object and closes with DialogResult.OK; Cancel leaves the record unchanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.CommonEx.Controls;
using ralraRex.Employee.BusinessObjects;

namespace ralraRex.Employee.Client
{
    /// <summary>
    /// Должность сотрудника: должность (справочник JOB), организация (CONTRACTOR), признак
    /// основной. По "ОК" значения записываются в переданную должность, Job - она же.
    /// </summary>
    public class EditJobForm : Form
    {
        private readonly Label lblJob = new Label { Text = "Должность", Location = new Point(12, 15), AutoSize = true };
        private readonly MetaPluginDictionarySelectControl mpJob = new MetaPluginDictionarySelectControl { PluginMnemocode = "JOB", Location = new Point(100, 12), Width = 280 };
        private readonly Label lblContractor = new Label { Text = "Организация", Location = new Point(12, 43), AutoSize = true };
        private readonly MetaPluginDictionarySelectControl mpContractor = new MetaPluginDictionarySelectControl { PluginMnemocode = "CONTRACTOR", Location = new Point(100, 40), Width = 280 };
        private readonly CheckBox chbDefault = new CheckBox { Text = "Основная должность", Location = new Point(100, 68), AutoSize = true };
        /// <summary>
        /// OK has no DialogResult of its own, so a failed check keeps the dialog open.
        /// </summary>
        private readonly Button btnOk = new Button { Text = "ОК", Location = new Point(224, 100) };
        private readonly Button btnCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Location = new Point(305, 100) };
        private EMPLOYEE_JOB job;

        public EditJobForm()
        {
            Text = "Должность сотрудника";
            ClientSize = new Size(392, 135);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            Controls.AddRange(new Control[] { lblJob, mpJob, lblContractor, mpContractor, chbDefault, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            btnOk.Click += btnOk_Click;
        }

        public EMPLOYEE_JOB Job
        {
            get { return job; }
        }

        /// <summary>
        /// An empty ID_JOB or a zero ID_CONTRACTOR means "not set", so each selector is assigned
        /// only for a real value. Call this before showing the form, since OK writes into the
        /// stored object.
        /// </summary>
        public void Init(EMPLOYEE_JOB job)
        {
            this.job = job;
            if (job.ID_JOB != Guid.Empty)
                mpJob.Guid = job.ID_JOB;
            if (job.ID_CONTRACTOR != 0)
                mpContractor.Id = job.ID_CONTRACTOR;
            chbDefault.Checked = job.IS_DEFAULT;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Only the job is required; the organization may stay empty.
            if (mpJob.ValueIsEmpty)
            {
                mpJob.Focus();
                MessageBox.Show(string.Format("Не заполнено поле '{0}'", lblJob.Text), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            job.ID_JOB = mpJob.Guid;
            job.JOB = mpJob.Value.Text;
            // With no organization chosen, the name is stored as null without reading Value, while
            // the id is copied as the selector returns it.
            job.ID_CONTRACTOR = mpContractor.Id;
            job.CONTRACTOR = mpContractor.ValueIsEmpty ? null : mpContractor.Value.Text;
            job.IS_DEFAULT = chbDefault.Checked;
            DialogResult = DialogResult.OK;
        }
    }
}

/*
 * Shows the list of work periods in a read-only grid and lets the user pick a closing date.
 * Through IBaseFormMethods, Object2Control fills the grid, the next-closing label and the date
 * picker from a WorkPeriodList. SetControlsState locks the picker, and Control2Object copies the
 * chosen date back into DateClose. The inherited save button is hidden.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.ObjectController;

namespace ralraRex.Dictionary.Client.WorkPeriod
{
    /// <summary>
    /// Закрытие рабочего периода: список периодов, дата следующего закрытия и дата закрытия.
    /// </summary>
    public class WorkPeriodForm : BaseForm, IBaseFormMethods
    {
        private readonly DataGridView dgvPeriods;
        private readonly Label lNext;
        private readonly DateTimePicker dtpDateClose;

        public WorkPeriodForm()
        {
            dgvPeriods = new DataGridView
                {
                    Dock = DockStyle.Fill,
                    AutoGenerateColumns = false,
                    ReadOnly = true,
                    AllowUserToAddRows = false,
                    AllowUserToDeleteRows = false
                };
            // Columns bind by DataPropertyName and AutoGenerateColumns is off, so only these five
            // properties of the list items are shown.
            dgvPeriods.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "DATE_FROM", HeaderText = "Начало", Width = 110 });
            dgvPeriods.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "DATE_TO", HeaderText = "Окончание", Width = 110 });
            dgvPeriods.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "DATE_CLOSE", HeaderText = "Закрыт", Width = 110 });
            dgvPeriods.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "USER_NAME", HeaderText = "Пользователь", Width = 150 });
            dgvPeriods.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "DATE_MODIFIED", HeaderText = "Изменён", Width = 110 });

            var pTop = new Panel { Dock = DockStyle.Top, Height = 32 };
            lNext = new Label { AutoSize = true, Location = new Point(6, 8) };
            var lDateClose = new Label { AutoSize = true, Location = new Point(300, 8), Text = "Дата закрытия:" };
            dtpDateClose = new DateTimePicker { Location = new Point(400, 5), Width = 120, Format = DateTimePickerFormat.Short };
            pTop.Controls.Add(lNext);
            pTop.Controls.Add(lDateClose);
            pTop.Controls.Add(dtpDateClose);

            Controls.Add(dgvPeriods);
            Controls.Add(pTop);
            // BringToFront makes the Fill-docked grid dock last. It then takes only the space left
            // under the 32-pixel top panel instead of running beneath it.
            dgvPeriods.BringToFront();
            bSave.Visible = false;
        }

        public string DocumentType
        {
            get { return "Закрытие рабочего периода"; }
        }

        public void Object2Control(IBusinessObject editObject)
        {
            var list = (WorkPeriodList)editObject;
            dgvPeriods.DataSource = list.Items;
            lNext.Text = "Следующее закрытие: " + list.NEXT.ToShortDateString();
            // The picker rejects values outside MinDate..MaxDate, so a DateClose out of that range
            // is skipped, for example DateTime.MinValue. In that case the picker keeps its current
            // value.
            if (list.DateClose >= dtpDateClose.MinDate && list.DateClose <= dtpDateClose.MaxDate)
                dtpDateClose.Value = list.DateClose;
        }

        /// <summary>
        /// The .Date call drops the time part the picker carries. A picked value with a 14:27 time
        /// part is stored as 00:00 of the same day.
        /// </summary>
        public void Control2Object(IBusinessObject editObject)
        {
            ((WorkPeriodList)editObject).DateClose = dtpDateClose.Value.Date;
        }

        public void SetControlsState(bool canModify)
        {
            // Only the date picker follows canModify; the grid is read-only in every state.
            dtpDateClose.Enabled = canModify;
        }

        /// <summary>
        /// Always returns true, so this form never blocks a save.
        /// </summary>
        public bool ValidateObject(IBusinessObject editObject)
        {
            return true;
        }
    }
}

/*
 * Lets the user pick request lines that are on waiting and mark them. The top panel selects either
 * the last N days or a date range. Show copies the controls into the edit object and asks
 * RequestWaitingController for matching lines. In the grid, only the Selected flag can be edited.
 * Control2Object copies both the selection criteria and the form's own list of lines into the edit
 * object.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.Request.BusinessObjects;

namespace ralraRex.Request.Client
{
    /// <summary>
    /// Форма снятия строк заявок с ожидания: выборка (последние N дней или период), кнопка
    /// «Показать» и строки с отметкой; OK снимает отмеченные строки с ожидания.
    /// </summary>
    public class RequestWaitingForm : BaseForm, IBaseFormMethods
    {
        private readonly RadioButton rbLastDays = new RadioButton();
        private readonly NumericUpDown nudDays = new NumericUpDown();
        private readonly RadioButton rbPeriod = new RadioButton();
        private readonly DateTimePicker dtpFrom = new DateTimePicker();
        private readonly DateTimePicker dtpTo = new DateTimePicker();
        private readonly Button bShow = new Button();
        private readonly Panel pTop = new Panel();
        private readonly DataGridView grid = new DataGridView();
        /// <summary>
        /// The form's own copy of the shown lines. The grid binds to it, and Control2Object copies
        /// it into the edit object.
        /// </summary>
        private List<REQUEST_ITEM_WAITING> _items = new List<REQUEST_ITEM_WAITING>();

        public RequestWaitingForm()
        {
            rbLastDays.Text = "За последние дни:";
            rbLastDays.Location = new Point(6, 6);
            rbLastDays.Width = 130;
            nudDays.Location = new Point(140, 6);
            // The limit is 3650 days, and the lower bound is the control's default.
            nudDays.Maximum = 3650;
            rbPeriod.Text = "За период:";
            rbPeriod.Location = new Point(6, 32);
            rbPeriod.Width = 130;
            dtpFrom.Location = new Point(140, 32);
            dtpTo.Location = new Point(350, 32);
            bShow.Text = "Показать";
            bShow.Location = new Point(560, 30);
            bShow.Click += delegate { ShowItems(); };
            // Switching the radio buttons enables only the inputs of the chosen mode.
            rbLastDays.CheckedChanged += delegate { SetSelectionState(); };
            pTop.Controls.AddRange(new Control[] { rbLastDays, nudDays, rbPeriod, dtpFrom, dtpTo, bShow });
            pTop.Dock = DockStyle.Top;
            pTop.Height = 60;

            grid.Dock = DockStyle.Fill;
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            // Columns are regenerated on every rebind, so read-only is reapplied each time, and
            // only the Selected column stays editable.
            grid.DataBindingComplete += delegate
            {
                foreach (DataGridViewColumn column in grid.Columns)
                    column.ReadOnly = column.DataPropertyName != "Selected";
            };

            Controls.Add(grid);
            Controls.Add(pTop);
            pBottom.SendToBack();
            DisableNextPrevButtons();
            ClientSize = new Size(700, 450);
        }

        public string DocumentType
        {
            get { return "Снятие заявок с ожидания"; }
        }

        public void Object2Control(IBusinessObject editObject)
        {
            REQUEST_WAITING waiting = (REQUEST_WAITING)editObject;
            rbLastDays.Checked = waiting.Selection == RequestWaitingSelection.LastDays;
            rbPeriod.Checked = !rbLastDays.Checked;
            // NumericUpDown rejects values outside its range, so DAYS is clamped first. For
            // example, 5000 becomes 3650 and a negative value becomes the minimum.
            nudDays.Value = Math.Max(nudDays.Minimum, Math.Min(nudDays.Maximum, waiting.DAYS));
            // A picker refuses dates before its MinDate. An unset date such as DateTime.MinValue
            // therefore leaves the picker at its current value.
            if (waiting.DATE_FROM > dtpFrom.MinDate)
                dtpFrom.Value = waiting.DATE_FROM;
            if (waiting.DATE_TO > dtpTo.MinDate)
                dtpTo.Value = waiting.DATE_TO;
            SetItems(waiting.Items);
        }

        public void Control2Object(IBusinessObject editObject)
        {
            REQUEST_WAITING waiting = (REQUEST_WAITING)editObject;
            // Commits a checkbox that is still being edited, so its Selected value reaches _items
            // before the list is copied.
            grid.EndEdit();
            waiting.Selection = rbLastDays.Checked ? RequestWaitingSelection.LastDays : RequestWaitingSelection.Period;
            waiting.DAYS = (long)nudDays.Value;
            waiting.DATE_FROM = dtpFrom.Value.Date;
            // The end date covers the whole chosen day: picking day D gives D at 23:59:59.
            waiting.DATE_TO = dtpTo.Value.Date.AddDays(1).AddSeconds(-1);
            waiting.Items.Clear();
            waiting.Items.AddRange(_items);
        }

        public void SetControlsState(bool canModify)
        {
            pTop.Enabled = canModify;
            grid.Enabled = canModify;
            // Reapplied so that, when editing is allowed, only the inputs of the chosen mode are
            // enabled.
            SetSelectionState();
        }

        public bool ValidateObject(IBusinessObject editObject)
        {
            return true;
        }

        private void SetSelectionState()
        {
            nudDays.Enabled = rbLastDays.Checked;
            dtpFrom.Enabled = dtpTo.Enabled = !rbLastDays.Checked;
        }

        private void ShowItems()
        {
            REQUEST_WAITING waiting = (REQUEST_WAITING)EditObject;
            // The on-screen selection is saved into the edit object first, so the controller loads
            // lines using what the user sees.
            Control2Object(waiting);
            SetItems(((RequestWaitingController)_controller).LoadItems(waiting));
        }

        private void SetItems(List<REQUEST_ITEM_WAITING> items)
        {
            _items = new List<REQUEST_ITEM_WAITING>(items);
            // Clearing the source first forces the grid to rebind. Because _items is a copy, grid
            // edits never touch the caller's list.
            grid.DataSource = null;
            grid.DataSource = _items;
        }
    }
}

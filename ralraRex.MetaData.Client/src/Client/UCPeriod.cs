/*
 * Shows a "from ... to ..." pair of DateControl fields side by side in a non-wrapping flow panel.
 * Either field's ValueChanged is passed on as this control's own ValueChanged, with this control
 * as the sender. Both fields start at today's date. The constructor subscribes before calling
 * SetPeriodNow, so that first set already runs OnDateChanged, but no outside handler can be
 * attached yet. No order between the two dates is enforced.
 */
using System;
using System.Windows.Forms;
using ralraRex.MetaData.Controls;

namespace ralraRex.MetaData.Client
{
    /// <summary>
    /// Период "с ... по ...": две даты.
    /// </summary>
    public class UCPeriod : UserControl
    {
        private readonly DateControl dateFrom = new DateControl();
        private readonly DateControl dateTo = new DateControl();

        public UCPeriod()
        {
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false, AutoSize = true };
            panel.Controls.Add(new Label { Text = "с", AutoSize = true });
            dateFrom.Width = 80;
            panel.Controls.Add(dateFrom);
            panel.Controls.Add(new Label { Text = "по", AutoSize = true });
            dateTo.Width = 80;
            panel.Controls.Add(dateTo);
            Controls.Add(panel);
            Height = 27;
            Width = 220;
            dateFrom.ValueChanged += OnDateChanged;
            dateTo.ValueChanged += OnDateChanged;
            SetPeriodNow();
        }

        /// <summary>
        /// Returns the inner field itself, so callers can set MinDate, MaxDate or colours on it.
        /// Changes made through it still raise this control's ValueChanged, because the
        /// subscription is on that same instance.
        /// </summary>
        public DateControl DateFromControl
        {
            get { return dateFrom; }
        }

        public DateControl DateToControl
        {
            get { return dateTo; }
        }

        public DateTime DateFrom
        {
            get { return dateFrom.Value; }
            set { dateFrom.Value = value; }
        }

        public DateTime DateTo
        {
            get { return dateTo.Value; }
            set { dateTo.Value = value; }
        }

        /// <summary>Одна из дат изменилась.</summary>
        public event EventHandler ValueChanged;

        /// <summary>Период - сегодняшний день.</summary>
        public void SetPeriodNow()
        {
            dateFrom.Value = DateTime.Today;
            dateTo.Value = DateTime.Today;
        }

        private void OnDateChanged(object sender, EventArgs e)
        {
            // The handler is copied to a local first, so an unsubscribe between the null check and
            // the call cannot leave a null to invoke.
            EventHandler handler = ValueChanged;
            if (handler != null)
                handler(this, e);
        }
    }
}

/*
 * A period picker that combines a combo box of presets with two DateControl fields. Choosing a
 * preset works out from and to relative to today and applies them through SetPeriod. SetPeriod
 * raises the loading flag so the two separate date events are ignored, then runs OnDateChanged
 * once. OnDateChanged is where all changes meet: it caps "to" at today unless that is disabled,
 * saves the period to the registry under a per-plugin key, and raises ValueChanged. Nothing is
 * saved or restored until CheckMinDate has set that key.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using ralraRex.MetaData.Core;

namespace ralraRex.MetaData.Controls
{
    /// <summary>
    /// Период "с ... по ..." с быстрым выбором (сегодня, неделя, месяц, квартал, год). Последний
    /// период формы плагина запоминается (CheckMinDate), если настройки не отключены.
    /// </summary>
    public class UCSmartPeriod : UserControl
    {
        private const string RegistryPrefix = @"Period\";
        private readonly DateControl dateFrom = new DateControl();
        private readonly DateControl dateTo = new DateControl();
        private readonly ComboBox periods = new ComboBox();
        private readonly Label labelFrom = new Label();
        private readonly Label labelTo = new Label();
        /// <summary>
        /// Null until CheckMinDate is given a non-empty plugin code; while null, nothing is saved.
        /// </summary>
        private string settingsKey;
        /// <summary>
        /// True while SetPeriod assigns both dates, so OnDateChanged ignores the two intermediate
        /// events.
        /// </summary>
        private bool loading;

        public UCSmartPeriod()
        {
            labelFrom.Text = "с";
            labelFrom.AutoSize = true;
            labelTo.Text = "по";
            labelTo.AutoSize = true;
            periods.DropDownStyle = ComboBoxStyle.DropDownList;
            // Indexes 0 to 4 match the cases in OnPeriodSelected. The last entry, index 5, has no
            // case and leaves the dates as they are.
            periods.Items.AddRange(new object[] { "Сегодня", "Неделя", "Месяц", "Квартал", "Год", "Произвольный" });
            periods.Width = 110;
            dateFrom.Width = 80;
            dateTo.Width = 80;
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false, AutoSize = true };
            panel.Controls.AddRange(new Control[] { periods, labelFrom, dateFrom, labelTo, dateTo });
            Controls.Add(panel);
            Height = 27;
            Width = 330;
            periods.SelectedIndexChanged += OnPeriodSelected;
            dateFrom.ValueChanged += OnDateChanged;
            dateTo.ValueChanged += OnDateChanged;
            // The key is still null at this point, so this initial period is not saved.
            SetPeriodNow();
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

        /// <summary>Период изменился.</summary>
        public event EventHandler ValueChanged;

        /// <summary>Жирные подписи.</summary>
        public bool Bold
        {
            get { return labelFrom.Font.Bold; }
            set
            {
                // The new font is based on the control's own font, so the labels also take its
                // family and size. The getter reads only labelFrom.
                Font font = new Font(Font, value ? FontStyle.Bold : FontStyle.Regular);
                labelFrom.Font = font;
                labelTo.Font = font;
            }
        }

        /// <summary>Период не запоминается.</summary>
        public bool SettingsDisabled { get; set; }

        /// <summary>false - дата "по" не позже сегодняшнего дня.</summary>
        public bool MaxDateToIsDateTimeNowDisabled { get; set; }

        /// <summary>Период - сегодняшний день.</summary>
        public void SetPeriodNow()
        {
            SetPeriod(DateTime.Today, DateTime.Today);
        }

        /// <summary>
        /// Период формы плагина pluginCode: восстанавливается сохранённый период (если настройки
        /// не отключены), дата "с" не позже даты "по".
        /// </summary>
        public void CheckMinDate(string pluginCode)
        {
            settingsKey = string.IsNullOrEmpty(pluginCode) ? null : RegistryPrefix + pluginCode;
            if (!SettingsDisabled && settingsKey != null)
            {
                DateTime from, to;
                string saved = Utils.RegistryLoad(settingsKey, null);
                // Expects "yyyy-MM-dd;yyyy-MM-dd", as written by OnDateChanged. Anything else is
                // ignored and the current dates stay. A restored period goes through
                // OnDateChanged, so it is capped at today and saved back.
                string[] parts = saved == null ? new string[0] : saved.Split(';');
                if (parts.Length == 2
                    && DateTime.TryParse(parts[0], CultureInfo.InvariantCulture, DateTimeStyles.None, out from)
                    && DateTime.TryParse(parts[1], CultureInfo.InvariantCulture, DateTimeStyles.None, out to))
                    SetPeriod(from, to);
            }
            // A "from" later than "to" is pulled back to "to". For example, from the 10th to the
            // 5th becomes the 5th to the 5th.
            if (DateFrom > DateTo && DateTo != DateTime.MinValue)
                SetPeriod(DateTo, DateTo);
        }

        private void SetPeriod(DateTime from, DateTime to)
        {
            loading = true;
            try
            {
                // With loading set, the ValueChanged events of both fields reach OnDateChanged and
                // return at once.
                dateFrom.Value = from;
                dateTo.Value = to;
            }
            finally
            {
                loading = false;
            }
            // One combined notification is sent even if neither date actually changed.
            OnDateChanged(this, EventArgs.Empty);
        }

        private void OnPeriodSelected(object sender, EventArgs e)
        {
            DateTime today = DateTime.Today;
            switch (periods.SelectedIndex)
            {
                case 0:
                    SetPeriod(today, today);
                    break;
                case 1:
                    // Seven days: today and the six before it.
                    SetPeriod(today.AddDays(-6), today);
                    break;
                case 2:
                    SetPeriod(new DateTime(today.Year, today.Month, 1), today);
                    break;
                case 3:
                    // The quarter's first month is (month - 1) / 3 * 3 + 1 in integer arithmetic.
                    // For month 8 this is 7 / 3 = 2, then 2 * 3 + 1 = 7. Months 1 to 3 give 1 and
                    // months 10 to 12 give 10.
                    SetPeriod(new DateTime(today.Year, (today.Month - 1) / 3 * 3 + 1, 1), today);
                    break;
                case 4:
                    SetPeriod(new DateTime(today.Year, 1, 1), today);
                    break;
            }
        }

        private void OnDateChanged(object sender, EventArgs e)
        {
            if (loading)
                return;
            // Setting dateTo.Value re-enters this method through the field's ValueChanged while
            // loading is false. That inner call saves and raises the event, so this call returns
            // to avoid doing both twice.
            if (!MaxDateToIsDateTimeNowDisabled && dateTo.Value > DateTime.Today)
            {
                dateTo.Value = DateTime.Today;
                return;
            }
            // Saves only when both dates are entered, using invariant ISO-style dates so
            // CheckMinDate can read them back.
            if (!SettingsDisabled && settingsKey != null && DateFrom != DateTime.MinValue && DateTo != DateTime.MinValue)
                Utils.RegistrySave(settingsKey, string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd};{1:yyyy-MM-dd}", DateFrom, DateTo));
            EventHandler handler = ValueChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}

/*
 * A user control that edits one weekday's working hours and an optional break. Init loads a
 * WorkingHours record into four time editors and Value validates them and builds a record back.
 * The break is shown or hidden by moving its editors and buttons in and out of the group box. When
 * BreakEnabledChanged has a subscriber, the add and drop buttons only raise it, and the subscriber
 * is expected to set DisableBreak and call BreakEnabledChange to redraw.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing;
using ralraRex.Dictionary.BusinessObjects;

namespace ralraRex.Dictionary.Client.Controls
{
    public partial class WorkingDay : UserControl
    {
        public WorkingDay()
        {
            InitializeComponent();
            // Clip both buttons to ellipses so only their round area draws and takes clicks.
            RoundButton(bAddBreak);
            RoundButton(bDropBreak);
            // The break editors start inside the group box, so the add button is taken out and
            // only the drop button shows.
            bAddBreak.Parent = null;
        }

        [DefaultValue("")]
        [DisplayName("Caption")]
        [Description("Day of the week")]
        [Category("Appearance")]
        public string Caption
        {
            get => groupBox.Text;
            set => groupBox.Text = value;
        }

        [DisplayName("RightToLeft")]
        [DefaultValue(RightToLeft.Inherit)]
        [Category("Appearance")]
        [Description("Day of the week right to left")]
        public new RightToLeft RightToLeft
        {
            get => groupBox.RightToLeft;
            set => groupBox.RightToLeft = value;
            
        }

        [DisplayName("Checked")]
        [DefaultValue(true)]
        [Description("Is it working day")]
        [Category("Appearance")]
        public bool Checked
        {
            get => chkDay.Checked;
            set => chkDay.Checked = value;
        }

        public DateTime WorkTimeFrom
        {
            get => timeWorkFrom.Time;
            set => timeWorkFrom.Time = value;
        }

        public DateTime WorkTimeTo
        {
            get => timeWorkTo.Time;
            set => timeWorkTo.Time = value;
        }

        public DateTime BreakTimeFrom
        {
            get => timeBreakFrom.Time;
            set => timeBreakFrom.Time = value;
        }

        public DateTime BreakTimeTo
        {
            get => timeBreakTo.Time;
            set => timeBreakTo.Time = value;
        }

        /// <summary>
        /// Set only by Init; a control never initialised reports 0.
        /// </summary>
        public byte DayOfWeek { get; private set; }

        /// <summary>
        /// Read by Value to decide whether break times are checked and written.
        /// </summary>
        public bool DisableBreak { get; set; }

        public event EventHandler WorkTimeFromChanged;
        public event EventHandler WorkTimeToChanged;
        public event EventHandler BreakTimeFromChanged;
        public event EventHandler BreakTimeToChanged;
        public event EventHandler DayCheckedChanged;
        public event EventHandler BreakEnabledChanged;

        // Кнопки круглые
        private void RoundButton(Button button)
        {
            GraphicsPath grPath = new GraphicsPath();
            grPath.AddEllipse(0, 0, button.Width, button.Height);
            Region reg = new Region(grPath);
            button.Region = reg;
        }
        // Инициализация
        public void Init(WorkingHours day)
        {
            // Resets to the no-break layout before loading, unless a BreakEnabledChanged
            // subscriber takes over.
            bDropBreak_Click(null, null);
            if (day == null)
            {
                // A null record marks the day as not working, and the rest of the editors keep
                // their previous values.
                chkDay.Checked = false;
                return;
            }

            DayOfWeek = day.DayOfWeek;
            // No start time: a day off.
            if (string.IsNullOrWhiteSpace(day.WorkTimeFrom))
            {
                chkDay.Checked = false;
                return;
            }
            // Times are stored as strings in the current culture; Value writes them back with
            // ToShortTimeString, so both sides must use the same culture.
            timeWorkFrom.Time = DateTime.Parse(day.WorkTimeFrom, CultureInfo.CurrentCulture);
            timeWorkTo.Time = DateTime.Parse(day.WorkTimeTo, CultureInfo.CurrentCulture);

            if (string.IsNullOrWhiteSpace(day.BreakTimeFrom))
            {
                DisableBreak = true;
                return;
            }

            // With no subscriber this shows the break editors; DisableBreak is still set just
            // after, so it holds either way.
            bAddBreak_Click(null, null);
            DisableBreak = false;
            timeBreakFrom.Time = DateTime.Parse(day.BreakTimeFrom, CultureInfo.CurrentCulture);
            timeBreakTo.Time = DateTime.Parse(day.BreakTimeTo, CultureInfo.CurrentCulture);

        }
        // Текущие значения
        public void Value(out WorkingHours day, out bool error)
        {
            error = false;
            // Если день не рабочий
            if (!chkDay.Checked)
            {
                day = null;
                return;
            }

            // When error is set, day is still returned, holding only DayOfWeek.
            day = new WorkingHours {DayOfWeek = this.DayOfWeek};

            // Проверка на корректность данных
            if (timeWorkTo.Time.TimeOfDay <= timeWorkFrom.Time.TimeOfDay || (!DisableBreak &&
                (timeWorkTo.Time.TimeOfDay <= timeBreakTo.Time.TimeOfDay || timeWorkFrom.Time.TimeOfDay >=
                timeBreakFrom.Time.TimeOfDay || timeBreakTo.Time.TimeOfDay <= timeBreakFrom.Time.TimeOfDay)))
            {
                error = true;
                // The red tint stays until the mouse next moves over the group box.
                groupBox.BackColor = Color.MistyRose;
                groupBox.MouseMove += groupBox_RevertColor;
                return;
            }

            day.WorkTimeFrom = timeWorkFrom.Time.ToShortTimeString();
            day.WorkTimeTo = timeWorkTo.Time.ToShortTimeString();

            if (DisableBreak) return;

            day.BreakTimeFrom = timeBreakFrom.Time.ToShortTimeString();
            day.BreakTimeTo = timeBreakTo.Time.ToShortTimeString();
        }

        // Обработчики, поддержка событий для внешних компонентов
        private void chkDay_CheckedChanged(object sender, EventArgs e)
        {
            DayCheckedChanged?.Invoke(this, EventArgs.Empty);
            // The checkbox is parented to the control itself, not the group box, so disabling the
            // box leaves it clickable.
            groupBox.Enabled = chkDay.Checked;
        }
        private void bAddBreak_Click(object sender, EventArgs e)
        {
            // A subscriber replaces the local toggle entirely; this handler then changes no layout
            // or DisableBreak.
            if (BreakEnabledChanged != null)
            {
                BreakEnabledChanged(this, EventArgs.Empty);
                return;
            }
            // Setting Parent to the group box shows a control and setting it to null removes it.
            bDropBreak.Parent = groupBox;
            timeBreakFrom.Parent = groupBox;
            timeBreakTo.Parent = groupBox;
            bAddBreak.Parent = null;
            DisableBreak = false;
        }
        private void bDropBreak_Click(object sender, EventArgs e)
        {
            if (BreakEnabledChanged != null)
            {
                BreakEnabledChanged(this, EventArgs.Empty);
                return;
            }
            bDropBreak.Parent = null;
            timeBreakFrom.Parent = null;
            timeBreakTo.Parent = null;
            bAddBreak.Parent = groupBox;
            DisableBreak = true;
        }

        private void timeWorkFrom_EditValueChanged(object sender, EventArgs e)
        {
            WorkTimeFromChanged?.Invoke(this, EventArgs.Empty);
        }
        private void timeWorkTo_EditValueChanged(object sender, EventArgs e)
        {
            WorkTimeToChanged?.Invoke(this, EventArgs.Empty);
        }
        private void timeBreakFrom_EditValueChanged(object sender, EventArgs e)
        {
            BreakTimeFromChanged?.Invoke(this, EventArgs.Empty);
        }
        private void timeBreakTo_EditValueChanged(object sender, EventArgs e)
        {
            BreakTimeToChanged?.Invoke(this, EventArgs.Empty);
        }

        private void groupBox_RevertColor(object sender, EventArgs e)
        {
            groupBox.BackColor = SystemColors.Control;
            // Unsubscribes so the colour is reset once per error.
            groupBox.MouseMove -= groupBox_RevertColor;
        }

        /// <summary>
        /// Applies the current DisableBreak to the layout without raising BreakEnabledChanged.
        /// </summary>
        internal void BreakEnabledChange()
        {
            if (this.DisableBreak)
            {
                bDropBreak.Parent = null;
                timeBreakFrom.Parent = null;
                timeBreakTo.Parent = null;
                bAddBreak.Parent = groupBox;
            }
            else
            {
                bDropBreak.Parent = groupBox;
                timeBreakFrom.Parent = groupBox;
                timeBreakTo.Parent = groupBox;
                bAddBreak.Parent = null;
            }
        }


        private void groupBox_Paint(object sender, PaintEventArgs e)
        {
            // A divider between the work and break editors, then short dashes between each from
            // and to pair.
            e.Graphics.DrawLine(Pens.Black, 3, 73, 90, 73);
            e.Graphics.DrawLine(Pens.Black, 43, 43, 51, 43);
            e.Graphics.DrawLine(Pens.Black, 43, 112, 51, 112);
        }
    }
}

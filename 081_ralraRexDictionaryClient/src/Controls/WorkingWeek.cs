/*
 * A user control that edits a week of working hours through seven WorkingDay editors, split into a
 * five-day working-week group and a two-day weekend group. Each group has a check box. While it is
 * checked, a change to any day in that group is copied to every day of the same group. Init hands
 * stored WorkingHours records to the editors by day number, and Value gathers them back. The
 * editors' order, working days first and then weekends, fixes the day numbers 1 to 7 that both
 * methods use.
 */
namespace ralraRex.Dictionary.Client.Controls
{
    using DevExpress.XtraEditors;
    using ralraRex.Dictionary.BusinessObjects;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    public class WorkingWeek : UserControl
    {
        /// <summary>
        /// The last two day editors, numbered 6 and 7 by their position after the five working
        /// days. The ChangeAll handlers copy a change within this group when the sender is one of
        /// these days.
        /// </summary>
        private readonly WorkingDay[] _weekends;
        /// <summary>
        /// The first five day editors, numbered 1 to 5. The ChangeAll handlers fall back to this
        /// group for any sender that is not a weekend day.
        /// </summary>
        private readonly WorkingDay[] _workingWeek;
        private IContainer components;
        private CheckEdit chkWeekends;
        private CheckEdit chkWorkingWeek;
        private Label label2;
        private Label label3;
        private WorkingDay workingDay1;
        private WorkingDay workingDay2;
        private WorkingDay workingDay3;
        private WorkingDay workingDay4;
        private WorkingDay workingDay5;
        private WorkingDay workingDay6;
        private WorkingDay workingDay7;

        public WorkingWeek()
        {
            this.InitializeComponent();
            // This must run after InitializeComponent, because the workingDay fields are still
            // null before it.
            this._workingWeek = new WorkingDay[] { this.workingDay1, this.workingDay2, this.workingDay3, this.workingDay4, this.workingDay5 };
            this._weekends = new WorkingDay[] { this.workingDay6, this.workingDay7 };
        }

        /// <summary>
        /// Checking the box subscribes both weekend days to the six ChangeAll handlers, so an edit
        /// on one weekend day is copied to the other. Unchecking removes them. A new delegate
        /// instance still unsubscribes, because delegates compare equal by target and method.
        /// </summary>
        private void chkWeekends_CheckedChanged(object sender, EventArgs e)
        {
            if (this.chkWeekends.Checked)
            {
                foreach (WorkingDay day in this._weekends)
                {
                    day.WorkTimeFromChanged += new EventHandler(this.ChangeAllWorkFrom);
                    day.WorkTimeToChanged += new EventHandler(this.ChangeAllWorkTo);
                    day.BreakTimeFromChanged += new EventHandler(this.ChangeAllBreakFrom);
                    day.BreakTimeToChanged += new EventHandler(this.ChangeAllBreakTo);
                    day.DayCheckedChanged += new EventHandler(this.ChangeAllChecked);
                    day.BreakEnabledChanged += new EventHandler(this.ChangeAllBreak);
                }
            }
            else
            {
                foreach (WorkingDay day2 in this._weekends)
                {
                    day2.WorkTimeFromChanged -= new EventHandler(this.ChangeAllWorkFrom);
                    day2.WorkTimeToChanged -= new EventHandler(this.ChangeAllWorkTo);
                    day2.BreakTimeFromChanged -= new EventHandler(this.ChangeAllBreakFrom);
                    day2.BreakTimeToChanged -= new EventHandler(this.ChangeAllBreakTo);
                    day2.DayCheckedChanged -= new EventHandler(this.ChangeAllChecked);
                    day2.BreakEnabledChanged -= new EventHandler(this.ChangeAllBreak);
                }
            }
        }

        /// <summary>
        /// Same linking as chkWeekends_CheckedChanged, but for the five working days.
        /// </summary>
        private void chkWorkingWeek_CheckedChanged(object sender, EventArgs e)
        {
            if (this.chkWorkingWeek.Checked)
            {
                foreach (WorkingDay day in this._workingWeek)
                {
                    day.WorkTimeFromChanged += new EventHandler(this.ChangeAllWorkFrom);
                    day.WorkTimeToChanged += new EventHandler(this.ChangeAllWorkTo);
                    day.BreakTimeFromChanged += new EventHandler(this.ChangeAllBreakFrom);
                    day.BreakTimeToChanged += new EventHandler(this.ChangeAllBreakTo);
                    day.DayCheckedChanged += new EventHandler(this.ChangeAllChecked);
                    day.BreakEnabledChanged += new EventHandler(this.ChangeAllBreak);
                }
            }
            else
            {
                foreach (WorkingDay day2 in this._workingWeek)
                {
                    day2.WorkTimeFromChanged -= new EventHandler(this.ChangeAllWorkFrom);
                    day2.WorkTimeToChanged -= new EventHandler(this.ChangeAllWorkTo);
                    day2.BreakTimeFromChanged -= new EventHandler(this.ChangeAllBreakFrom);
                    day2.BreakTimeToChanged -= new EventHandler(this.ChangeAllBreakTo);
                    day2.DayCheckedChanged -= new EventHandler(this.ChangeAllChecked);
                    day2.BreakEnabledChanged -= new EventHandler(this.ChangeAllBreak);
                }
            }
        }

        /// <summary>
        /// Takes the negation of the sender's DisableBreak and writes it to every day of the
        /// sender's group, the sender included, then calls BreakEnabledChange on each.
        /// </summary>
        private void ChangeAllBreak(object sender, EventArgs e)
        {
            WorkingDay day = (WorkingDay) sender;
            bool disableBreak = !day.DisableBreak;
            foreach (WorkingDay day2 in this._weekends.Contains<WorkingDay>(day) ? this._weekends : this._workingWeek)
            {
                // The handler is detached while the day is updated, so any BreakEnabledChanged
                // raised by the update does not call this method again and recurse. It is attached
                // again right after.
                day2.BreakEnabledChanged -= new EventHandler(this.ChangeAllBreak);
                day2.DisableBreak = disableBreak;
                day2.BreakEnabledChange();
                day2.BreakEnabledChanged += new EventHandler(this.ChangeAllBreak);
            }
        }

        /// <summary>
        /// Copies the sender's BreakTimeFrom to every day in its group. Each day's own handler is
        /// detached during the assignment so the copies do not set off further propagation.
        /// </summary>
        private void ChangeAllBreakFrom(object sender, EventArgs e)
        {
            WorkingDay day = (WorkingDay) sender;
            DateTime workTimeFrom = day.BreakTimeFrom;
            foreach (WorkingDay day2 in this._weekends.Contains<WorkingDay>(day) ? this._weekends : this._workingWeek)
            {
                day2.BreakTimeFromChanged -= new EventHandler(this.ChangeAllBreakFrom);
                day2.BreakTimeFrom = workTimeFrom;
                day2.BreakTimeFromChanged += new EventHandler(this.ChangeAllBreakFrom);
            }
        }

        /// <summary>
        /// Copies the sender's BreakTimeTo across its group. Each handler is detached during the
        /// assignment so the copies do not re-enter this method.
        /// </summary>
        private void ChangeAllBreakTo(object sender, EventArgs e)
        {
            WorkingDay day = (WorkingDay) sender;
            DateTime workTimeTo = day.BreakTimeTo;
            foreach (WorkingDay day2 in this._weekends.Contains<WorkingDay>(day) ? this._weekends : this._workingWeek)
            {
                day2.BreakTimeToChanged -= new EventHandler(this.ChangeAllBreakTo);
                day2.BreakTimeTo = workTimeTo;
                day2.BreakTimeToChanged += new EventHandler(this.ChangeAllBreakTo);
            }
        }

        /// <summary>
        /// Copies the sender's Checked state to every day in its group, with the same detach and
        /// reattach around each assignment.
        /// </summary>
        private void ChangeAllChecked(object sender, EventArgs e)
        {
            WorkingDay day = (WorkingDay) sender;
            bool isChecked = day.Checked;
            foreach (WorkingDay day2 in this._weekends.Contains<WorkingDay>(day) ? this._weekends : this._workingWeek)
            {
                day2.DayCheckedChanged -= new EventHandler(this.ChangeAllChecked);
                day2.Checked = isChecked;
                day2.DayCheckedChanged += new EventHandler(this.ChangeAllChecked);
            }
        }

        /// <summary>
        /// Copies the sender's WorkTimeFrom across its group. The group is the weekends if the
        /// sender is in that array, and the working week otherwise.
        /// </summary>
        private void ChangeAllWorkFrom(object sender, EventArgs e)
        {
            WorkingDay day = (WorkingDay) sender;
            DateTime workTimeFrom = day.WorkTimeFrom;
            foreach (WorkingDay day2 in this._weekends.Contains<WorkingDay>(day) ? this._weekends : this._workingWeek)
            {
                day2.WorkTimeFromChanged -= new EventHandler(this.ChangeAllWorkFrom);
                day2.WorkTimeFrom = workTimeFrom;
                day2.WorkTimeFromChanged += new EventHandler(this.ChangeAllWorkFrom);
            }
        }

        /// <summary>
        /// Copies the sender's WorkTimeTo across its group, using the same guard against re-entry.
        /// </summary>
        private void ChangeAllWorkTo(object sender, EventArgs e)
        {
            WorkingDay day = (WorkingDay) sender;
            DateTime workTimeTo = day.WorkTimeTo;
            foreach (WorkingDay day2 in this._weekends.Contains<WorkingDay>(day) ? this._weekends : this._workingWeek)
            {
                day2.WorkTimeToChanged -= new EventHandler(this.ChangeAllWorkTo);
                day2.WorkTimeTo = workTimeTo;
                day2.WorkTimeToChanged += new EventHandler(this.ChangeAllWorkTo);
            }
        }

        /// <summary>
        /// Disposes the designer container when disposing is true, then lets the base control
        /// release its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. It creates the seven day editors with the same default work and break
        /// times, places the two group check boxes, and connects their CheckedChanged handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.label2 = new Label();
            this.label3 = new Label();
            this.workingDay5 = new WorkingDay();
            this.workingDay4 = new WorkingDay();
            this.workingDay3 = new WorkingDay();
            this.workingDay2 = new WorkingDay();
            this.workingDay1 = new WorkingDay();
            this.chkWorkingWeek = new CheckEdit();
            this.workingDay7 = new WorkingDay();
            this.workingDay6 = new WorkingDay();
            this.chkWeekends = new CheckEdit();
            ((ISupportInitialize) this.chkWorkingWeek.Properties).BeginInit();
            ((ISupportInitialize) this.chkWeekends.Properties).BeginInit();
            base.SuspendLayout();
            this.label2.Location = new System.Drawing.Point(2, 0x2e);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(0x31, 0x20);
            this.label2.TabIndex = 6;
            this.label2.Text = "Часы работы:";
            this.label2.TextAlign = ContentAlignment.MiddleLeft;
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(2, 0x7d);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(0x38, 13);
            this.label3.TabIndex = 7;
            this.label3.Text = "Перерыв:";
            this.workingDay5.BreakTimeFrom = new DateTime(0x7e1, 11, 9, 13, 0, 0, 0);
            this.workingDay5.BreakTimeTo = new DateTime(0x7e1, 11, 9, 13, 30, 0, 0);
            this.workingDay5.Caption = "     Пятница         ";
            this.workingDay5.Location = new System.Drawing.Point(0x1b2, 0x16);
            this.workingDay5.Margin = new Padding(0);
            this.workingDay5.Name = "workingDay5";
            this.workingDay5.RightToLeft = RightToLeft.No;
            this.workingDay5.Size = new System.Drawing.Size(0x5f, 0x8f);
            this.workingDay5.TabIndex = 0x45;
            this.workingDay5.WorkTimeFrom = new DateTime(0x7e1, 11, 9, 9, 0, 0, 0);
            this.workingDay5.WorkTimeTo = new DateTime(0x7e1, 11, 9, 0x12, 0, 0, 0);
            this.workingDay4.BreakTimeFrom = new DateTime(0x7e1, 11, 9, 13, 0, 0, 0);
            this.workingDay4.BreakTimeTo = new DateTime(0x7e1, 11, 9, 13, 30, 0, 0);
            this.workingDay4.Caption = "      Четверг          ";
            this.workingDay4.Location = new System.Drawing.Point(0x154, 0x16);
            this.workingDay4.Margin = new Padding(0);
            this.workingDay4.Name = "workingDay4";
            this.workingDay4.RightToLeft = RightToLeft.No;
            this.workingDay4.Size = new System.Drawing.Size(0x5f, 0x8f);
            this.workingDay4.TabIndex = 0x44;
            this.workingDay4.WorkTimeFrom = new DateTime(0x7e1, 11, 9, 9, 0, 0, 0);
            this.workingDay4.WorkTimeTo = new DateTime(0x7e1, 11, 9, 0x12, 0, 0, 0);
            this.workingDay3.BreakTimeFrom = new DateTime(0x7e1, 11, 9, 13, 0, 0, 0);
            this.workingDay3.BreakTimeTo = new DateTime(0x7e1, 11, 9, 13, 30, 0, 0);
            this.workingDay3.Caption = "        Среда            ";
            this.workingDay3.Location = new System.Drawing.Point(0xf6, 0x16);
            this.workingDay3.Margin = new Padding(0);
            this.workingDay3.Name = "workingDay3";
            this.workingDay3.RightToLeft = RightToLeft.No;
            this.workingDay3.Size = new System.Drawing.Size(0x5f, 0x8f);
            this.workingDay3.TabIndex = 0x43;
            this.workingDay3.WorkTimeFrom = new DateTime(0x7e1, 11, 9, 9, 0, 0, 0);
            this.workingDay3.WorkTimeTo = new DateTime(0x7e1, 11, 9, 0x12, 0, 0, 0);
            this.workingDay2.BreakTimeFrom = new DateTime(0x7e1, 11, 9, 13, 0, 0, 0);
            this.workingDay2.BreakTimeTo = new DateTime(0x7e1, 11, 9, 13, 30, 0, 0);
            this.workingDay2.Caption = "      Вторник               ";
            this.workingDay2.Location = new System.Drawing.Point(0x98, 0x16);
            this.workingDay2.Margin = new Padding(0);
            this.workingDay2.Name = "workingDay2";
            this.workingDay2.RightToLeft = RightToLeft.No;
            this.workingDay2.Size = new System.Drawing.Size(0x5f, 0x8f);
            this.workingDay2.TabIndex = 0x42;
            this.workingDay2.WorkTimeFrom = new DateTime(0x7e1, 11, 9, 9, 0, 0, 0);
            this.workingDay2.WorkTimeTo = new DateTime(0x7e1, 11, 9, 0x12, 0, 0, 0);
            this.workingDay1.BreakTimeFrom = new DateTime(0x7e1, 11, 9, 13, 0, 0, 0);
            this.workingDay1.BreakTimeTo = new DateTime(0x7e1, 11, 9, 13, 30, 0, 0);
            this.workingDay1.Caption = "Понедельник";
            this.workingDay1.Location = new System.Drawing.Point(0x3a, 0x16);
            this.workingDay1.Margin = new Padding(0);
            this.workingDay1.Name = "workingDay1";
            this.workingDay1.RightToLeft = RightToLeft.Yes;
            this.workingDay1.Size = new System.Drawing.Size(0x5f, 0x8f);
            this.workingDay1.TabIndex = 0x41;
            this.workingDay1.WorkTimeFrom = new DateTime(0x7e1, 11, 9, 9, 0, 0, 0);
            this.workingDay1.WorkTimeTo = new DateTime(0x7e1, 11, 9, 0x12, 0, 0, 0);
            this.chkWorkingWeek.Location = new System.Drawing.Point(0x3b, 2);
            this.chkWorkingWeek.Name = "chkWorkingWeek";
            this.chkWorkingWeek.Properties.Caption = "Редактировать все будни";
            this.chkWorkingWeek.Size = new System.Drawing.Size(160, 0x13);
            this.chkWorkingWeek.TabIndex = 0x3f;
            this.chkWorkingWeek.TabStop = false;
            this.chkWorkingWeek.CheckedChanged += new EventHandler(this.chkWorkingWeek_CheckedChanged);
            this.workingDay7.BreakTimeFrom = new DateTime(0x7e1, 11, 9, 13, 0, 0, 0);
            this.workingDay7.BreakTimeTo = new DateTime(0x7e1, 11, 9, 13, 30, 0, 0);
            this.workingDay7.Caption = "Воскресенье";
            this.workingDay7.Location = new System.Drawing.Point(630, 0x16);
            this.workingDay7.Margin = new Padding(0);
            this.workingDay7.Name = "workingDay7";
            this.workingDay7.RightToLeft = RightToLeft.Yes;
            this.workingDay7.Size = new System.Drawing.Size(0x5f, 0x8f);
            this.workingDay7.TabIndex = 0x47;
            this.workingDay7.WorkTimeFrom = new DateTime(0x7e1, 11, 9, 9, 0, 0, 0);
            this.workingDay7.WorkTimeTo = new DateTime(0x7e1, 11, 9, 0x12, 0, 0, 0);
            this.workingDay6.BreakTimeFrom = new DateTime(0x7e1, 11, 9, 13, 0, 0, 0);
            this.workingDay6.BreakTimeTo = new DateTime(0x7e1, 11, 9, 13, 30, 0, 0);
            this.workingDay6.Caption = "      Суббота         ";
            this.workingDay6.Location = new System.Drawing.Point(0x218, 0x16);
            this.workingDay6.Margin = new Padding(0);
            this.workingDay6.Name = "workingDay6";
            this.workingDay6.RightToLeft = RightToLeft.No;
            this.workingDay6.Size = new System.Drawing.Size(0x5f, 0x8f);
            this.workingDay6.TabIndex = 70;
            this.workingDay6.WorkTimeFrom = new DateTime(0x7e1, 11, 9, 9, 0, 0, 0);
            this.workingDay6.WorkTimeTo = new DateTime(0x7e1, 11, 9, 0x12, 0, 0, 0);
            this.chkWeekends.Location = new System.Drawing.Point(0x219, 2);
            this.chkWeekends.Name = "chkWeekends";
            this.chkWeekends.Properties.Caption = "Редактировать все выходные";
            this.chkWeekends.Size = new System.Drawing.Size(0xb0, 0x13);
            this.chkWeekends.TabIndex = 0x40;
            this.chkWeekends.TabStop = false;
            this.chkWeekends.CheckedChanged += new EventHandler(this.chkWeekends_CheckedChanged);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            base.Controls.Add(this.workingDay7);
            base.Controls.Add(this.workingDay5);
            base.Controls.Add(this.workingDay6);
            base.Controls.Add(this.chkWeekends);
            base.Controls.Add(this.workingDay4);
            base.Controls.Add(this.workingDay3);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.workingDay2);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.workingDay1);
            base.Controls.Add(this.chkWorkingWeek);
            base.Name = "WorkingWeek";
            base.Size = new System.Drawing.Size(0x2d6, 0xa5);
            base.Load += new EventHandler(this.WorkingWeek_Load);
            ((ISupportInitialize) this.chkWorkingWeek.Properties).EndInit();
            ((ISupportInitialize) this.chkWeekends.Properties).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Each record goes to the editor at index DayOfWeek - 1. For example, DayOfWeek 6 reaches
        /// the sixth editor, the first weekend day. A DayOfWeek outside 1 to 7 makes the list
        /// indexer throw ArgumentOutOfRangeException.
        /// </summary>
        public void Init(List<WorkingHours> days)
        {
            List<WorkingDay> dayControls = new List<WorkingDay>();
            dayControls.AddRange(this._workingWeek);
            dayControls.AddRange(this._weekends);
            foreach (WorkingHours hours in days)
            {
                dayControls[hours.DayOfWeek - 1].Init(hours);
            }
            // Editors whose DayOfWeek still reads 0 after the first loop get Init(null).
            foreach (WorkingDay day in dayControls)
            {
                if (day.DayOfWeek == 0)
                {
                    day.Init(null);
                }
            }
        }

        private void WorkingWeek_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Returns null as soon as any editor reports an error, even if earlier days gave valid
        /// hours. Editors that return null hours are left out, so the list can hold fewer than
        /// seven entries.
        /// </summary>
        public List<WorkingHours> Value()
        {
            bool error;
            WorkingHours hours;
            List<WorkingDay> dayControls = new List<WorkingDay>();
            dayControls.AddRange(this._workingWeek);
            dayControls.AddRange(this._weekends);
            List<WorkingHours> hoursList = new List<WorkingHours>();
            byte dayNumber = 0;
            foreach (WorkingDay day in dayControls)
            {
                // dayNumber goes from 1 to 7 in step with the editor's position, matching the
                // index that Init uses.
                dayNumber = (byte) (dayNumber + 1);
                day.Value(out hours, out error);
                if (error)
                {
                    return null;
                }
                if (hours != null)
                {
                    // A record without a day number takes the editor's position. For example,
                    // hours from the seventh editor get DayOfWeek 7.
                    if (hours.DayOfWeek == 0)
                    {
                        hours.DayOfWeek = dayNumber;
                    }
                    hoursList.Add(hours);
                }
            }
            return hoursList;
        }
    }
}

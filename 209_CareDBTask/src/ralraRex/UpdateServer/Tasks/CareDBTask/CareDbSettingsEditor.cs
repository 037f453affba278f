/*
 * A WinForms user control edits a CareDbTaskSettings object through the ITaskSettingsEditor
 * contract. LoadSettings must run before SaveSettings, because it stores the settings reference
 * that SaveSettings later writes the control values back into. Every handler shown raises
 * ControlDataChanged, so a host can tell when the user has edited something. UpdateControlEnabled
 * keeps three checkbox and number pairs in step: each number box and its two labels are greyed out
 * while their checkbox is cleared.
 */
using System;
using System.Windows.Forms;
using ralraRex.UpdateServer.Common;

namespace ralraRex.UpdateServer.Tasks.CareDBTask
{
    public partial class CareDbSettingsEditor : UserControl, ITaskSettingsEditor
    {
        private CareDbTaskSettings _settings;

        public CareDbSettingsEditor()
        {
            InitializeComponent();
        }

        public void LoadSettings(ITaskSettings settings)
        {
            // The cast throws InvalidCastException for any other ITaskSettings type. The reference
            // is kept, so SaveSettings changes the caller's own object rather than a copy.
            _settings = (CareDbTaskSettings)settings;

            // A stored month count below the control minimum of 1 (for example 0) is replaced by 6
            // in the settings object itself, not only on screen. A later save therefore keeps 6.
            int minOlderThenMonth = 6;
            if (_settings.OlderThenMonth < udOlderThenMonth.Minimum)
            {
                _settings.OlderThenMonth = minOlderThenMonth;
            }
            int minOlderThenMonthItem = 6;
            // Same repair for the deleted-item month count: a value such as 0 becomes 6 in the
            // settings object.
            if (_settings.MonthExpiriedOfDeletedDocItem < cbIsMonthExpiriedOfDeletedDocItem.Minimum)
            {
                _settings.MonthExpiriedOfDeletedDocItem = minOlderThenMonthItem;
            }
            // Setting Checked or Value here raises the wired change handlers whenever the new
            // value differs. As a result, ControlDataChanged can fire during loading.
            cbIsReindex.Checked = _settings.IsReindex;
            cbIsShrinkDatabase.Checked = _settings.IsShrinkDatabase;
            cbIsDeleteReplicationSession.Checked = _settings.IsDeleteReplicationSession;
            // Clamping into [Minimum, Maximum] is needed because assigning NumericUpDown.Value
            // outside that range throws. For example, 1500 is shown as 999, and a later save
            // stores 999.
            udOlderThenMonth.Value = Math.Min(udOlderThenMonth.Maximum, Math.Max(udOlderThenMonth.Minimum, _settings.OlderThenMonth));

            cbIsClearOldLogOfDeletedDocItem.Checked = _settings.IsMonthExpiriedOfDeletedDocItem;
            cbIsMonthExpiriedOfDeletedDocItem.Value = Math.Min(cbIsMonthExpiriedOfDeletedDocItem.Maximum, Math.Max(cbIsMonthExpiriedOfDeletedDocItem.Minimum, _settings.MonthExpiriedOfDeletedDocItem));

            this.chkDiscount2CardLocalAccumulateSumRecalc.Checked = _settings.Discount2CardLocalAccumulateSumRecalc;
            this.chkCorrectionUsedScalingRatio.Checked = _settings.CorrectionUsedScalingRatio;
            this.chkTombstoneClear.Checked = _settings.TombstoneClear;
            this.chkSetIsReadyTo1.Checked = _settings.ISetIsReadyTo1;
            // OldesDays gets no write-back repair like the month counts. A stored 3 is shown as
            // the minimum 7, and only a later save stores 7.
            this.numOldesDays.Value = Math.Min(numOldesDays.Maximum, Math.Max(numOldesDays.Minimum, _settings.OldesDays));

            // Called explicitly because an assignment that leaves Checked unchanged raises no
            // CheckedChanged. Without this call, the enabled states could stay stale.
            UpdateControlEnabled();
        }

        public void SaveSettings()
        {
            // If LoadSettings has not run, _settings is null and this line throws
            // NullReferenceException. The casts below drop no fraction, since the number boxes use
            // whole steps.
            _settings.IsReindex = cbIsReindex.Checked;
            _settings.IsShrinkDatabase = cbIsShrinkDatabase.Checked;
            _settings.IsDeleteReplicationSession = cbIsDeleteReplicationSession.Checked;
            _settings.OlderThenMonth = (int)udOlderThenMonth.Value;

            _settings.IsMonthExpiriedOfDeletedDocItem = cbIsClearOldLogOfDeletedDocItem.Checked;
            _settings.MonthExpiriedOfDeletedDocItem = (int)cbIsMonthExpiriedOfDeletedDocItem.Value;

            _settings.Discount2CardLocalAccumulateSumRecalc = chkDiscount2CardLocalAccumulateSumRecalc.Checked;
            _settings.CorrectionUsedScalingRatio = this.chkCorrectionUsedScalingRatio.Checked;
            _settings.TombstoneClear = this.chkTombstoneClear.Checked;
            _settings.ISetIsReadyTo1 = this.chkSetIsReadyTo1.Checked;
            _settings.OldesDays = (int)numOldesDays.Value;
        }

        public event EventHandler ControlDataChanged;

        /// <summary>
        /// With no subscribers, the event field is null and nothing is raised.
        /// </summary>
        protected void OnControlDataChanged(EventArgs e)
        {
            if (ControlDataChanged != null)
                ControlDataChanged(this, e);
        }

        /// <summary>
        /// Only the three checkbox states matter here: the delete-replication box, the
        /// clear-old-log box and the is_ready box. The number values never affect what is enabled.
        /// </summary>
        private void UpdateControlEnabled()
        {
            udOlderThenMonth.Enabled = cbIsDeleteReplicationSession.Checked;
            label1.Enabled = cbIsDeleteReplicationSession.Checked;
            label2.Enabled = cbIsDeleteReplicationSession.Checked;

            cbIsMonthExpiriedOfDeletedDocItem.Enabled = cbIsClearOldLogOfDeletedDocItem.Checked;
            label3.Enabled = cbIsClearOldLogOfDeletedDocItem.Checked;
            label4.Enabled = cbIsClearOldLogOfDeletedDocItem.Checked;

            this.numOldesDays.Enabled = this.chkSetIsReadyTo1.Checked;
            this.label6.Enabled = this.chkSetIsReadyTo1.Checked;
            this.label5.Enabled = this.chkSetIsReadyTo1.Checked;
        }

        private void cbIsReindex_CheckedChanged(object sender, EventArgs e)
        {
            OnControlDataChanged(EventArgs.Empty);
        }

        private void cbIsShrinkDatabase_CheckedChanged(object sender, EventArgs e)
        {
            OnControlDataChanged(EventArgs.Empty);
        }

        private void chkDiscount2CardLocalAccumulateSumRecalc_CheckedChanged(object sender, EventArgs e)
        {
            OnControlDataChanged(EventArgs.Empty);
        }

        private void chk_CorrectionUsedScalingRatio_CheckedChanged(object sender, EventArgs e)
        {
            OnControlDataChanged(EventArgs.Empty);
        }

        /// <summary>
        /// This checkbox gates the month box and its labels, so enabled states are refreshed after
        /// the change is reported.
        /// </summary>
        private void cbIsDeleteReplicationSession_CheckedChanged(object sender, EventArgs e)
        {
            OnControlDataChanged(EventArgs.Empty);

            UpdateControlEnabled();
        }

        private void udOlderThenMonth_ValueChanged(object sender, EventArgs e)
        {
            OnControlDataChanged(EventArgs.Empty);

            UpdateControlEnabled();
        }

        private void chkTombstoneClear_CheckedChanged(object sender, EventArgs e)
        {
            OnControlDataChanged(EventArgs.Empty);
        }

        private void cbIsClearOldLogOfDeletedDocItem_CheckedChanged(object sender, EventArgs e)
        {
            OnControlDataChanged(EventArgs.Empty);

            UpdateControlEnabled();
        }

        private void cbIsMonthExpiriedOfDeletedDocItem_ValueChanged(object sender, EventArgs e)
        {
            OnControlDataChanged(EventArgs.Empty);

            UpdateControlEnabled();
        }

        /// <summary>
        /// Toggling this box enables or disables the day-count box and its two labels.
        /// </summary>
        private void chkSetIsReadyTo1_CheckedChanged(object sender, EventArgs e)
        {
            OnControlDataChanged(EventArgs.Empty);

            UpdateControlEnabled();
        }

        private void numOldesDays_ValueChanged(object sender, EventArgs e)
        {
            OnControlDataChanged(EventArgs.Empty);

            UpdateControlEnabled();
        }
    }
}

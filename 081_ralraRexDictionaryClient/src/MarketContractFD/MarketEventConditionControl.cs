/*
 * Shows the conditions of the marketing event in the selected grid row as read-only labels and
 * check boxes. RefreshData reads the event ID from the row, fetches the conditions from
 * GARRONEX_MARKETING_BL and copies each value into a control; ClearConditions blanks those same
 * controls. The check boxes have AutoCheck off, so only this code changes them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Interfaces;

namespace ralraRex.Dictionary.Client.MarketContractFD
{
    public partial class MarketEventConditionControl : UserControl, IPluginGridPanel
    {
        public MarketEventConditionControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns this instance itself as the panel control that IPluginGridPanel asks for.
        /// </summary>
        public Control Control { get { return this; } }

        public void RefreshData(IGridController grid, DataRow row)
		{
			// A null row or missing conditions clears the panel before returning.
			if (row == null)
			{
				ClearConditions();
				return;
			}
            var eventId = Utils.GetInt(row["ID_MARKETING_EVENT"]);
            var ecv = GARRONEX_MARKETING_BL.GetConditions(eventId);
            if (ecv == null)
            {
                ClearConditions();
                return;
            }
            this.labelMemberTypeValue.Text = ecv.MEMBER_TYPE;
            this.checkBoxExtendDepartments.Checked = ecv.EXTEND_DEPARTMENTS;
            this.labelCompletedTypeValue.Text = ecv.COMPLETED_TYPE;
            this.labelGoodsPriorityValue.Text = ecv.PRIORITY_LIST;
            this.checkBoxNeedAllEventsCompleted.Checked = ecv.NEED_ALL_EVENTS_COMPLETED;
            this.checkBoxBonusLimited.Checked = ecv.BONUS_LIMITED;
		    // The F2 format gives two decimals in the current culture, so 12.5 is shown as
		    // "12.50", or "12,50" where the decimal separator is a comma.
		    this.labelFullBonusThresholdPercentValue.Text = String.Format("{0:F2}", ecv.FULL_BONUS_THRESHOLD_PERCENT);
            // The min and max flags are set apart from their percent labels, so a percent is still
            // shown when its flag is unchecked.
            this.checkBoxHaveMinBonusThreshold.Checked = ecv.HAVE_MIN_BONUS_THRESHOLD;
            this.checkBoxHaveMaxBonusThreshold.Checked = ecv.HAVE_MAX_BONUS_THRESHOLD;
            this.labelMinBonusThresholdPercentValue.Text = String.Format("{0:F2}", ecv.MIN_BONUS_THRESHOLD_PERCENT);
            this.labelMaxBonusThresholdPercentValue.Text = String.Format("{0:F2}", ecv.MAX_BONUS_THRESHOLD_PERCENT);
            this.labelDeflatorValue.Text = String.Format("{0:F2}", ecv.DEFLATOR_PERCENT);
            this.labelInflatorValue.Text = String.Format("{0:F2}", ecv.INFLATOR_PERCENT);
        }

        /// <summary>
        /// Resets every control that RefreshData fills, so no value from an earlier row stays on
        /// screen; a new field in RefreshData needs a matching line here.
        /// </summary>
        private void ClearConditions()
        {
            this.labelMemberTypeValue.Text = String.Empty;
            this.checkBoxExtendDepartments.Checked = false;
            this.labelCompletedTypeValue.Text = String.Empty;
            this.labelGoodsPriorityValue.Text = String.Empty;
            this.checkBoxNeedAllEventsCompleted.Checked = false;
            this.checkBoxBonusLimited.Checked = false;
            this.labelFullBonusThresholdPercentValue.Text = String.Empty;
            this.checkBoxHaveMinBonusThreshold.Checked = false;
            this.checkBoxHaveMaxBonusThreshold.Checked = false;
            this.labelMinBonusThresholdPercentValue.Text = String.Empty;
            this.labelMaxBonusThresholdPercentValue.Text = String.Empty;
            this.labelDeflatorValue.Text = String.Empty;
            this.labelInflatorValue.Text = String.Empty;
        }
    }
}

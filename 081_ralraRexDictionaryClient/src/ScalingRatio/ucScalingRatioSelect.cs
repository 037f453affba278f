/*
 * Dictionary selector for scaling ratios: when a value is chosen it loads the full record through
 * the business layer and shows its name; before the plugin form opens, a subscriber to
 * BeforePluginShow can cancel it or supply the goods id passed to the plugin component.
 */
using System;
using ralraRex.CommonEx.Controls;
using DevExpress.XtraEditors;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.MetaData.Client;
using System.ComponentModel;

namespace ralraRex.Dictionary.Client.ScalingRatio
{
    public class ucScalingRatioSelect : MetaPluginDictionarySelectControl
    {
        public ucScalingRatioSelect()
        {
            // The business layer is created only at runtime, so the designer can host the control
            // without it.
            if (!LicenseManager.UsageMode.Equals(LicenseUsageMode.Designtime))
            {
                this.bl = new SCALING_RATIO_BL();
            }
        }

        public override string PluginMnemocode
        {
            get { return "SCALING_RATIO"; }
            set { }
        }

        public event EventHandler<ScalingRatioCancelEventArgs> BeforePluginShow;
        /// <summary>
        /// Returns false to stop showing the plugin when its component is missing or a handler
        /// cancels.
        /// </summary>
        protected override bool OnBeforePluginShow()
        {
            var scalingRatioPlugin = (ScalingRatioPluginComponent)PluginForm.FindControl(typeof(ScalingRatioPluginComponent));
            if (scalingRatioPlugin == null)
            {
                return false;
            }

            ScalingRatioCancelEventArgs args = new ScalingRatioCancelEventArgs();
            this.OnBeforePluginShow(args);
            if (args.Cancel)
            {
                return false;
            }

            scalingRatioPlugin.IdGoods = args.IdGoods;
            return true;
        }

        private void OnBeforePluginShow(ScalingRatioCancelEventArgs e)
        {
            if (BeforePluginShow != null)
            {
                BeforePluginShow(this, e);
            }
        }

        public SCALING_RATIO_LITE ScalingRatio
        {
            get
            {
                return this.scalingRatio;
            }
        }

        protected override bool OnCancelValueChanging(DataRowItem value)
        {
            SCALING_RATIO_LITE oldValue = this.scalingRatio;

            // The record is loaded before the base check; if the base cancels, the previous record
            // is restored so ScalingRatio stays consistent with the shown value.
            this.scalingRatio = this.LoadScalingRatio(value);
            if (this.scalingRatio != null)
            {
                value.Text = scalingRatio.NAME;
            }


            bool cancel = base.OnCancelValueChanging(value);
            if (cancel)
            {
                this.scalingRatio = oldValue;
            }
            return cancel;
        }

        private ralraRex.Dictionary.BusinessObjects.SCALING_RATIO_LITE LoadScalingRatio(DataRowItem item)
        {
            // A null item or id 0 means no selection and yields null without a server call.
            long id = item == null ? 0 : item.Id;

            if (id == 0)
            {
                return null;
            }

            return this.bl.LoadScalingRatio(id);
        }

        private ralraRex.Dictionary.BusinessObjects.SCALING_RATIO_LITE scalingRatio;

        private SCALING_RATIO_BL bl;
    }
}

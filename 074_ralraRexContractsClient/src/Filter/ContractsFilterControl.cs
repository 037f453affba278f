/*
 * Exposes a single checkbox as a filter value for a plugin form. The plugin host calls Initialize
 * to hand over the form and meta component; ticking or clearing the box then asks that form to
 * refresh, and GetValues reports the current box state as text. Only the form reference is used at
 * runtime; the meta component is stored but not read.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using ralraRex.MetaData.Core;

namespace ralraRex.Contracts.Client.Filter
{
    public partial class ContractsFilterControl : UserControl, IPluginComponent, IDataSourceFilterValues
    {
        private MetaComponent metaComponent;
        private IPluginForm pluginForm;

        public ContractsFilterControl()
        {
            InitializeComponent();
        }

        #region IPluginComponent

        public Control Control
        {
            get { return this; }
        }

        public MetaComponent MetaComponent
        {
            get { return metaComponent; }
            set { metaComponent = value; }
        }

        public IPluginForm PluginForm
        {
            get { return pluginForm; }
            set { pluginForm = value; }
        }

        public ArrayList GetValues(MetaFilter metaFilter)
        {
            var result = new ArrayList();

            // A checked box yields a one-element list holding "1", an unchecked one "0";
            // metaFilter is not read.
            result.Add(string.Format("{0}", IsShowAdvancedMetrics ? 1 : 0));

            return result;
        }

        void IPluginComponent.EditParameters(MetaComponent metaComponent)
        {
        }

        void IPluginComponent.Initialize(IPluginForm pluginForm, MetaComponent metaComponent)
        {
            this.PluginForm = pluginForm;
            this.MetaComponent = metaComponent;

            RefreshData();
        }

        private void RefreshData()
        {
        }

        private void OnRefresh()
        {
            // Refresh is skipped in the designer and before Initialize has set PluginForm, so
            // toggling early has no effect.
            if (Utils.IsDesignMode(this))
                return;

            if (PluginForm == null)
                return;

            PluginForm.RefreshForm();
        }

        void IPluginComponent.RefreshData()
        {
        }

        #endregion IPluginComponent

        /// <summary>
        /// Маркер - Расчитывать дополнительные показатели
        /// </summary>
        public bool IsShowAdvancedMetrics
        {
            get { return checkBoxIsShowAdvancedMetrics.Checked; }
            // Assigning a different value raises CheckedChanged, so setting this from code also
            // refreshes the form.
            set { checkBoxIsShowAdvancedMetrics.Checked = value; }
        }

        private void checkBoxIsShowAdvancedMetrics_CheckedChanged(object sender, EventArgs e)
        {
            OnRefresh();
        }

        #region IDataSourceFilterValues

        public bool UseMinDate
        {
            // This filter reports false here for every call.
            get { return false; }
        }

        #endregion IDataSourceFilterValues
    }
}

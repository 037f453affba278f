/*
 * Provides a filter strip for a plugin form: a show-deleted checkbox, a period editor and a
 * task-program selector, where any change triggers a refresh of the hosting PluginFormView. When
 * the data source asks for filter values, the editors' current state is copied into a private
 * filter object and serialized to XML as one string. Editor state is loaded through
 * Utils.RegistryLoad in the constructor and saved when the host form closes, which is wired only
 * if Initialize receives a PluginFormView.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.MetaData.Client;
using ralraRex.CommonEx.Controls;
using System.Windows.Forms.VisualStyles;

namespace ralraRex.Survey.Client
{
    public partial class AuctionSpecificationSummaryFilterControl : UserControl, IDataSourceFilterValues, IPluginComponent
    {
        private IPluginForm _pluginForm;
        private MetaComponent _metaComponent;
        /// <summary>
        /// Reused on every read of Filter, whose getter overwrites all four fields from the
        /// editors, so it mirrors the editors rather than holding state of its own.
        /// </summary>
        private readonly AuctionSpecificationSummaryFilter _filter = new AuctionSpecificationSummaryFilter(); 

        public AuctionSpecificationSummaryFilterControl()
        {
            InitializeComponent();
            // Must follow InitializeComponent because it writes to the editors created there; any
            // change events this fires reach RefreshPlugin, which returns early because
            // _pluginForm is still null.
            LoadSettings();
        }

        void PluginClosed(object sender, EventArgs e)
        {
            SaveSettings();
        }

        public void RefreshData()
        {
        }

        public void Initialize(IPluginForm pluginForm, MetaComponent metaComponent)
        {
            _pluginForm = pluginForm;
            _metaComponent = metaComponent;

            // Only a PluginFormView host gets the Closed handler, so with any other IPluginForm
            // SaveSettings is never called.
            var pluginFormView = _pluginForm as PluginFormView;
            if (pluginFormView != null)
                pluginFormView.Closed += PluginClosed;
        }

        public void EditParameters(MetaComponent metaComponent)
        {
        }

        public Control Control
        {
            get { return this; }
        }

        public MetaComponent MetaComponent
        {
            get { return _metaComponent; }
        }

        public bool UseMinDate
        {
            get { return false; }
        }

        private class AuctionSpecificationSummaryFilter
        {
            public AuctionSpecificationSummaryFilter()
            {
                SHOW_DELETED = false;
                DATE_FROM = new DateTime(2014,1,1);
                // Defaults the end of the period to January 1 of the year after the current one.
                DATE_TO = new DateTime(DateTime.Now.Year + 1, 1, 1);
                ID_TASK_PROGRAM_GLOBAL = Guid.Empty;
            }
            [XmlProperty("SHOW_DELETED")]
            public bool SHOW_DELETED { get; set; }
            [XmlProperty("DATE_FROM")]
            public DateTime DATE_FROM { get; set; }
            [XmlProperty("DATE_TO")]
            public DateTime DATE_TO { get; set; }
            [XmlProperty("ID_TASK_PROGRAM_GLOBAL")]
            public Guid ID_TASK_PROGRAM_GLOBAL { get; set; }

            /// <summary>
            /// Yields the nested class name, used as the prefix of every registry key in
            /// SaveSettings and LoadSettings.
            /// </summary>
            public string FilterName { get { return GetType().Name; } }
        }

        private AuctionSpecificationSummaryFilter Filter
        {
            get
            {
                _filter.SHOW_DELETED = editShowDeleted.Checked;
                _filter.DATE_FROM = editPeriod.DateFrom;
                _filter.DATE_TO = editPeriod.DateTo;
                _filter.ID_TASK_PROGRAM_GLOBAL = editTaskProgram.Guid;

                return _filter;
            }
            set
            {
                editShowDeleted.Checked = value.SHOW_DELETED;

                // An empty Guid means no program is chosen, so the selector is cleared instead of
                // being given Guid.Empty.
                if (value.ID_TASK_PROGRAM_GLOBAL == Guid.Empty) editTaskProgram.Clear(); else editTaskProgram.Guid = value.ID_TASK_PROGRAM_GLOBAL;
                editPeriod.DateFrom = value.DATE_FROM;
                editPeriod.DateTo = value.DATE_TO;
            }
        }

        public ArrayList GetValues(MetaFilter metaFilter)
        {
            // The list always holds exactly one element, the inner XML of the filter built from
            // the editors at this moment.
            return new ArrayList { ObjectXmlSerializer.ToXml(Filter).InnerXml };
        }

        public void RefreshPlugin()
        {
            if (_pluginForm == null)
                return;

            var pluginFormView = _pluginForm as PluginFormView;
            if (pluginFormView != null)
                pluginFormView.RefreshForm(false);
        }

        private void OnTextKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Enter)
            {
                // Suppressing the key press keeps Enter from being handled further by the control,
                // so it only triggers a refresh.
                e.SuppressKeyPress = true;
                RefreshPlugin();
            }
        }

        private void OnFilterChanged(object sender, EventArgs e)
        {
            RefreshPlugin();
        }

        private void SaveSettings()
        {
            // Each value is stored as its ToString text; LoadSettings parses the same text back
            // with Boolean, Guid and DateTime parsing.
            Utils.RegistrySave(Filter.FilterName + "_editShowDeleted", editShowDeleted.Checked.ToString());
            Utils.RegistrySave(Filter.FilterName + "_editTaskProgram", editTaskProgram.Guid.ToString());
            Utils.RegistrySave(Filter.FilterName + "_editPeriod.DateFrom", editPeriod.DateFrom.ToString());
            Utils.RegistrySave(Filter.FilterName + "_editPeriod.DateTo", editPeriod.DateTo.ToString());
        }

        private void LoadSettings()
        {
            // A missing key falls back to "false", but a stored value that is not a valid boolean
            // makes Boolean.Parse throw.
            editShowDeleted.Checked = Boolean.Parse(Utils.RegistryLoad(Filter.FilterName + "_editShowDeleted", "false"));

            Guid taskProgramGuid;
            if (Guid.TryParse(Utils.RegistryLoad(Filter.FilterName + "_editTaskProgram", Guid.Empty.ToString()), out taskProgramGuid))
            {
                // An unparsable or empty stored Guid leaves the selector as the designer set it.
                if (taskProgramGuid != Guid.Empty)
                    editTaskProgram.Guid = taskProgramGuid;
            }

            // Missing keys default both ends of the period to the current moment; an unparsable
            // stored date makes DateTime.Parse throw.
            editPeriod.DateFrom = DateTime.Parse(Utils.RegistryLoad(Filter.FilterName + "_editPeriod.DateFrom", DateTime.Now.ToString()));
            editPeriod.DateTo = DateTime.Parse(Utils.RegistryLoad(Filter.FilterName + "_editPeriod.DateTo", DateTime.Now.ToString()));
        }
    }
}

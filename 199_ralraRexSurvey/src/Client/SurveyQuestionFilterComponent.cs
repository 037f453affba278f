/*
 * A filter panel whose single checkbox says whether expired items are shown. Its state is stored
 * through Utils under a key built from the runtime type name and restored on construction. Every
 * change asks the host plugin form to refresh. The host then reads the filter from GetValues as
 * serialized XML. Refresh does nothing until Initialize supplies the plugin form.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;


namespace ralraRex.Survey.Client
{
    public partial class SurveyQuestionFilterComponent : UserControl, IDataSourceFilterValues, IPluginComponent
    {
        private IPluginForm _pluginForm;
        private MetaComponent _metaComponent;
        private readonly SurveyQuestionFilter _filter;

        public SurveyQuestionFilterComponent()
        {
            // InitializeComponent must run first because LoadSettings sets the checkbox it
            // creates. If the stored value turns the box on, CheckedChanged fires here, but
            // _pluginForm is still null, so no refresh happens.
            InitializeComponent();
            LoadSettings();
            _filter = new SurveyQuestionFilter();
        }

        public void RefreshData()
        {
        }

        public void Initialize(IPluginForm pluginForm, MetaComponent metaComponent)
        {
            _pluginForm = pluginForm;
            _metaComponent = metaComponent;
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


        /// <summary>
        /// Copies the checkbox into the shared _filter on each read, so serialization always sees
        /// the current state.
        /// </summary>
        private SurveyQuestionFilter Filter
        {
            get
            {
                _filter.SHOW_EXPIRED = editShowExpired.Checked;
                return _filter;
            }
        }


        public ArrayList GetValues(MetaFilter metaFilter)
        {
            // The list always holds one element: the filter's inner XML.
            return new ArrayList { ObjectXmlSerializer.ToXml(Filter).InnerXml };
        }

        public void RefreshPlugin()
        {
            // A form that is not a PluginFormView would fail this cast.
            if (_pluginForm != null) ((PluginFormView)_pluginForm).RefreshForm(false);
        }

        private void OnTextKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Enter)
            {
                e.SuppressKeyPress = true;
                RefreshPlugin();
            }
        }

        private void OnCheckedChanged(object sender, EventArgs e)
        {
            SaveSettings();
            RefreshPlugin();
        }

        private void SaveSettings()
        {
            Utils.RegistrySave(GetType().Name + "_editShowExpired", editShowExpired.Checked ? "1" : "0");
        }

        private void LoadSettings()
        {
            string prefix = GetType().Name + "_";
            string showExpiredValue = Utils.RegistryLoad(prefix + "editShowExpired", null);
            // Only "1" means checked. A missing key (null), "0" or any other text leaves the box
            // unchecked.
            editShowExpired.Checked = showExpiredValue != null && showExpiredValue == "1";
        }

        private class SurveyQuestionFilter
        {
            [XmlProperty("SHOW_EXPIRED")]
            public bool SHOW_EXPIRED { get; set; }
        }
    }
}

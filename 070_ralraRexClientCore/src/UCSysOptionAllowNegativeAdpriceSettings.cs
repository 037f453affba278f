/*
 * Edits the system option that allows negative markups, optionally limited to chosen contractor
 * groups. Object2Control parses the option's XML VALUE into the nested settings class and fills
 * the combo box and group picker. Control2Object builds a fresh settings object from the controls
 * and writes it back as XML. The group picker is enabled only while the combo box is at index 1,
 * and this is rechecked after loading and on every selection change.
 */
using ralraRex.BusinessObjects;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Server;
using System.Collections.Generic;
namespace ralraRex.Client.Core
{
    /// <summary>
    /// Редактор системной опции "Разрешить отрицательные наценки"
    /// </summary>
    public partial class UCSysOptionAllowNegativeAdpriceSettings : System.Windows.Forms.UserControl, ISysOptionEditor
    {
        public UCSysOptionAllowNegativeAdpriceSettings()
        {
            InitializeComponent();
        }
        #region ISysOptionEditor Members
        public System.Windows.Forms.UserControl Control
        {
            get { return this; }
        }
        public System.Exception ValidateValues()
        {
            return null;
        }
        public void Control2Object(SYS_OPTION item)
        {
            var value = new AllowNegativeAdpriceSettings();
            // Index 1 is the second of the combo box's two items. Any other index, including -1
            // for no selection, stores false.
            value.AllowNegativePrice = cbAllow.SelectedIndex == 1;
            value.ContractorGroups.Clear();
            foreach (DataRowItem contractorGroup in mpsContactorGroups.Items)
            {
                value.ContractorGroups.Add(contractorGroup);
            }
            item.VALUE = ObjectXmlSerializer.ToXml(value).InnerXml;
        }
        public void Object2Control(SYS_OPTION item)
        {
            var xmlDoc = new System.Xml.XmlDocument();
            AllowNegativeAdpriceSettings xmlValues;
            // Empty, malformed or incompatible XML falls back to default settings: not allowed,
            // with no groups.
            try
            {
                xmlDoc.LoadXml(item.VALUE);
                xmlValues = (AllowNegativeAdpriceSettings)ObjectXmlSerializer.FromXml(xmlDoc, typeof(AllowNegativeAdpriceSettings));
            }
            catch
            {
                xmlValues = new AllowNegativeAdpriceSettings();
            }
            cbAllow.SelectedIndex = xmlValues.AllowNegativePrice ? 1 : 0;
            // The picker is cleared first so that loading again replaces the list instead of
            // appending to it.
            mpsContactorGroups.Clear();
            foreach (var contractorGroup in xmlValues.ContractorGroups)
            {
                mpsContactorGroups.AddRowItem(contractorGroup);
            }
            SetControlsState();
        }
        #endregion
        private void SetControlsState()
        {
            mpsContactorGroups.Enabled = cbAllow.SelectedIndex == 1;
        }
        class AllowNegativeAdpriceSettings
        {
            [XmlProperty("VALUE")]
            public bool AllowNegativePrice { get; set; }
            private readonly List<DataRowItem> _contractorGroups = new List<DataRowItem>();
            [XmlProperty("CONTRACTOR_GROUP")]
            public List<DataRowItem> ContractorGroups => _contractorGroups;
        }
        private void cbAllow_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            SetControlsState();
        }
    }
}

/*
 * Edits the internal-barcode search settings, which are stored as an XML fragment. The constructor
 * fills the mode combo box from the InternalBarcodeSearchSelectionMode values, loads the three
 * settings from the given node, and then sets which controls are enabled. Value rebuilds the XML
 * from the controls on every read. Each edit refreshes the enabled state where needed and raises
 * Changed. The mode box is enabled only while the first check box is checked, and the confirm box
 * also needs a mode other than ByInternalBarcodeOnly.
 */
using ralraRex.Interfaces;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace ralraRex.Dictionary.Client.CashRegister
{
    public partial class CashRegisterInternalBarcodeSearchSettings : UserControl
    {
        public CashRegisterInternalBarcodeSearchSettings(XmlNode node)
        {
            InitializeComponent();
            selectionModeComboBox.DisplayMember = "Text";
            selectionModeComboBox.ValueMember = "Value";
            // Each enum value is shown by its DisplayAttribute Name when it has one, otherwise by
            // its enum name. ValueMember makes SelectedValue the enum value itself.
            selectionModeComboBox.DataSource = ((InternalBarcodeSearchSelectionMode[])Enum.GetValues(typeof(InternalBarcodeSearchSelectionMode)))
                .Cast<InternalBarcodeSearchSelectionMode>()
                .Select(value =>
                {
                    var displayAttributes = value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(DisplayAttribute), false);
                    return new { Text = displayAttributes.Length > 0 && displayAttributes[0] is DisplayAttribute ? ((DisplayAttribute)displayAttributes[0]).Name : value.ToString(), Value = value };
                })
                .ToList();
            // Loading runs after binding so that SelectedValue can match a bound item. UIUpdate is
            // then called directly, because the check-box handler fires only when the checked
            // state actually changes.
            Object2Control(node);
            UIUpdate();
        }

        public string Value => Control2Object().OuterXml;

        public event EventHandler<EventArgs> Changed;

        /// <summary>
        /// Builds a Value element with IsSearchByInternalBarcodeOnly, SelectionMode (the enum name)
        /// and IsConfirmChooseByBarcode children, with booleans written as True or False. The whole
        /// XmlDocument is returned, so OuterXml gives the complete fragment.
        /// </summary>
        private XmlNode Control2Object()
        {
            var docResult = new XmlDocument();
            var nodeResult = docResult.CreateElement("Value");
            var nodeConfirm = docResult.CreateElement("IsSearchByInternalBarcodeOnly");
            var nodeSelectionMode = docResult.CreateElement("SelectionMode");
            var nodeConfirmChooseByBarcode = docResult.CreateElement("IsConfirmChooseByBarcode");
            nodeConfirm.InnerText = isSearchByInternalBarcodeOnlyCheckBox.Checked.ToString();
            nodeSelectionMode.InnerText = selectionModeComboBox.SelectedValue.ToString();
            nodeConfirmChooseByBarcode.InnerText = isConfirmChooseByBarcodeCheckBox.Checked.ToString();
            docResult.AppendChild(nodeResult);
            nodeResult.AppendChild(nodeConfirm);
            nodeResult.AppendChild(nodeSelectionMode);
            nodeResult.AppendChild(nodeConfirmChooseByBarcode);
            return docResult;
        }

        private void Object2Control(XmlNode node)
        {
            var doc = new XmlDocument();
            // The node's inner XML is parsed as a separate document, so it must hold a single root
            // element. Missing children leave the control defaults unchanged, but boolean text
            // that bool.Parse cannot read throws.
            doc.LoadXml(node.InnerXml);
            var docNodeConfirm = doc.SelectSingleNode("Value/IsSearchByInternalBarcodeOnly");
            var docNodeSelectionMode = doc.SelectSingleNode("Value/SelectionMode");
            var docNodeConfirmChooseByBarcode = doc.SelectSingleNode("Value/IsConfirmChooseByBarcode");
            if (docNodeConfirm != null)
            {
                isSearchByInternalBarcodeOnlyCheckBox.Checked = bool.Parse(docNodeConfirm.InnerText);
            }
            // An unparsable mode name is skipped and the current selection is kept.
            if (docNodeSelectionMode != null && Enum.TryParse(docNodeSelectionMode.InnerText, out InternalBarcodeSearchSelectionMode selectMode))
            {
                selectionModeComboBox.SelectedValue = selectMode;
            }
            if (docNodeConfirmChooseByBarcode != null)
            {
                isConfirmChooseByBarcodeCheckBox.Checked = bool.Parse(docNodeConfirmChooseByBarcode.InnerText);
            }
        }

        private void SelectionModeComboBoxEnabledUpdate() => selectionModeComboBox.Enabled = isSearchByInternalBarcodeOnlyCheckBox.Checked;

        /// <summary>
        /// The cast needs the combo box to have a selection, because a null SelectedValue cannot be
        /// unboxed to the enum.
        /// </summary>
        private void IsConfirmChooseByBarcodeCheckBoxEnabledUpdate() => isConfirmChooseByBarcodeCheckBox.Enabled = 
            isSearchByInternalBarcodeOnlyCheckBox.Checked && (InternalBarcodeSearchSelectionMode)selectionModeComboBox.SelectedValue != InternalBarcodeSearchSelectionMode.ByInternalBarcodeOnly;

        private void IsSearchByInternalBarcodeOnlyCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            UIUpdate();
            OnChanged();
        }

        private void UIUpdate()
        {
            SelectionModeComboBoxEnabledUpdate();
            IsConfirmChooseByBarcodeCheckBoxEnabledUpdate();
        }

        private void SelectionModeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            IsConfirmChooseByBarcodeCheckBoxEnabledUpdate();
            OnChanged();
        }

        protected virtual void OnChanged() => Changed?.Invoke(this, new EventArgs());

        private void IsConfirmChooseByBarcodeCheckBox_CheckedChanged(object sender, EventArgs e) => OnChanged();
    }
}

/*
 * Edits the disassembly price-rounding option stored as XML in SYS_OPTION.VALUE. Object2Control
 * parses it into a SysOptionActDisassemblingRoundExtConfig, copies its four values into the
 * checkbox and combo-box properties, then syncs which combo boxes are enabled; Control2Object
 * serializes those properties back.
 */
using ralraRex.BusinessObjects;
using ralraRex.MetaData.Server;
using System;
using System.Windows.Forms;
using System.Xml;

namespace ralraRex.Client.Core.Constants
{
    /// <summary>
    /// Окно настроек правил округления цен при разукомплектации
    /// </summary>
    public partial class UCSysOptionActDisassemblingRoundExt : UserControl, ISysOptionEditor
    {
        /// <summary>
        /// Окно настроек правил округления цен при разукомплектации
        /// </summary>
        public UCSysOptionActDisassemblingRoundExt()
        {
            InitializeComponent();
        }

        public UserControl Control
        {
            get { return this; }
        }

        public void Control2Object(SYS_OPTION item)
        {
            // Each combo box's text is saved even when its checkbox is cleared, so a chosen method
            // survives turning the rule off and on.
            SysOptionActDisassemblingRoundExtConfig config = new SysOptionActDisassemblingRoundExtConfig
            {
                IsUseRoundSalePrice = IsUseRoundSalePrice,
                TextRoundSalePrice = TextRoundSalePrice,
                IsUseRoundSupplierPrice = IsUseRoundSupplierPrice,
                TextRoundSupplierPrice = TextRoundSupplierPrice
            };
            item.VALUE = ObjectXmlSerializer.ToXml(config).InnerXml;
        }

        void ISysOptionEditor.Object2Control(SYS_OPTION item)
        {
            var xml = new XmlDocument();
            SysOptionActDisassemblingRoundExtConfig config;
            try
            {
                // Any failure here, such as a null or malformed VALUE or XML of another shape, is
                // swallowed and a new config's defaults are shown.
                xml.LoadXml(item.VALUE);
                config = (SysOptionActDisassemblingRoundExtConfig) ObjectXmlSerializer.FromXml(xml, typeof(SysOptionActDisassemblingRoundExtConfig));
            }
            catch
            {
                config = new SysOptionActDisassemblingRoundExtConfig();
            }

            IsUseRoundSalePrice = config.IsUseRoundSalePrice;
            TextRoundSalePrice = config.TextRoundSalePrice;
            IsUseRoundSupplierPrice = config.IsUseRoundSupplierPrice;
            TextRoundSupplierPrice = config.TextRoundSupplierPrice;

            // Setting Checked raises CheckedChanged only when the value changes, so this call
            // keeps the combo boxes in step even when the loaded flags equal the current ones.
            UpdateControlState();
        }

        Exception ISysOptionEditor.ValidateValues()
        {
            return null;
        }

        /// <summary>
        /// Both checkboxes are wired to this handler, so toggling either one refreshes both combo
        /// boxes.
        /// </summary>
        private void cbRoundSalePrice_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControlState();
        }

        private void UpdateControlState()
        {
            editRoundSalePrice.Enabled = cbRoundSalePrice.Checked;
            editRoundSupplierPrice.Enabled = cbRoundSupplierPrice.Checked;
        }
    }
}

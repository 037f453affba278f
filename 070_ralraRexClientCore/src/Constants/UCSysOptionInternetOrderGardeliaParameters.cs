/*
 * Edits a system option that holds internet-order parameters as XML. Object2Control parses the
 * option's VALUE into InternetOrderGardeliaParameters and fills the priority combo box, four check
 * boxes and two goods-group pickers from it. Control2Object goes the other way: it builds a fresh
 * settings object from the current state of those controls and writes it back to VALUE.
 * ValidateValues accepts any input.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ralraRex.BusinessObjects;
using ralraRex.MetaData.Client;

namespace ralraRex.Client.Core.Constants
{
    public partial class UCSysOptionInternetOrderGardeliaParameters : UserControl, ISysOptionEditor
    {
        public UCSysOptionInternetOrderGardeliaParameters()
        {
            InitializeComponent();
        }

        public UserControl Control
        {
            get { return this; }
        }

        public Exception ValidateValues()
        {
            return null;
        }

        public void Control2Object(SYS_OPTION item)
        {
            // ProductSelectionPriority stores the combo's SelectedIndex. It is 0 to 3 for the four
            // designer items in their listed order, or -1 when nothing is selected.
            var settings = new InternetOrderGardeliaParameters()
            {
                ProductSelectionPriority = cbProductSelectionPriority.SelectedIndex,
                DisableAddNewGoods = cbDisableAddNewGoods.Checked,
                DisableIncreaseQuantity = cbDisableIncreaseQuantity.Checked,
                ForOnlinePrepayment = cbForOnlinePrepayment.Checked,
                ForWithoutOnlinePrepayment = cbForWithoutOnlinePrepayment.Checked
            };
            // The lists are cleared before copying, so the saved groups are exactly the picker's
            // current items.
            settings.GroupsEnableAddToChequePrepayOnline.Clear();
            if (mpsEnableAddToChequePrepayOnline.Items.Any())
            {
                settings.GroupsEnableAddToChequePrepayOnline.AddRange(mpsEnableAddToChequePrepayOnline.Items.ToList());
            }

            settings.GroupsEnableAddToChequePrepayOffline.Clear();
            if (mpsEnableAddToChequePrepayOffline.Items.Any())
            {
                settings.GroupsEnableAddToChequePrepayOffline.AddRange(mpsEnableAddToChequePrepayOffline.Items.ToList());
            }

            // The serialized result replaces the option's whole VALUE.
            item.VALUE = settings.ToXml("XML");
        }

        public void Object2Control(SYS_OPTION item)
        {
            InternetOrderGardeliaParameters settings = null;
            try
            {
                // Any parse exception, such as malformed XML, falls back to a default settings
                // object so the editor still opens.
                settings = InternetOrderGardeliaParameters.FromXml(item.VALUE);
            }
            catch (Exception)
            {
                settings = new InternetOrderGardeliaParameters();
            }

            // ComboBox accepts only -1 up to the item count minus one here, so a stored value
            // above 3 raises ArgumentOutOfRangeException.
            cbProductSelectionPriority.SelectedIndex = settings.ProductSelectionPriority;
            cbDisableAddNewGoods.Checked = settings.DisableAddNewGoods;
            cbDisableIncreaseQuantity.Checked = settings.DisableIncreaseQuantity;
            cbForOnlinePrepayment.Checked = settings.ForOnlinePrepayment;
            cbForWithoutOnlinePrepayment.Checked = settings.ForWithoutOnlinePrepayment;
            // Groups are appended to whatever the pickers already hold.
            foreach (var dataRowItem in settings.GroupsEnableAddToChequePrepayOnline)
            {
                mpsEnableAddToChequePrepayOnline.AddRowItem(dataRowItem);
            }
            foreach (var dataRowItem in settings.GroupsEnableAddToChequePrepayOffline)
            {
                mpsEnableAddToChequePrepayOffline.AddRowItem(dataRowItem);
            }
        }
    }
}

/*
 * Edits an on/off option with an optional store list. Object2Control deserializes the settings
 * into the check box and the store picker. Control2Object writes the flag and the selected stores'
 * Guids back through SysOption.Serialize. The store group box is enabled only while the check box
 * is checked.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ralraRex.BusinessObjects;
using ralraRex.CommonEx;

namespace ralraRex.Client.Core.Constants
{
    public partial class UCSysOptionKizSourceForRegistratorOfDisposal : UserControl, ISysOptionEditor
    {
        public UCSysOptionKizSourceForRegistratorOfDisposal()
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
            var settings = new SysOptionKizSourceForRegistratorOfDisposal();

            settings.Enabled = checkBoxOn.Checked;
            // Stores are saved only when the option is enabled, so a disabled option always stores
            // an empty list. The group's caption treats an empty list as all stores.
            if (settings.Enabled && ucStores.Items.Any())
            {
                foreach (var store in ucStores.Items)
                {
                    settings.StoreList.Add(store.Guid);
                }
            }

            item.VALUE = SysOption.Serialize(settings);
        }

        public void Object2Control(SYS_OPTION item)
        {
            // A blank VALUE becomes an empty "<XML/>" root, so deserialization yields default
            // settings.
            var settings = SysOption.Deserialize<SysOptionKizSourceForRegistratorOfDisposal>(!string.IsNullOrWhiteSpace(item.VALUE)
                    ? item.VALUE
                    : "<XML/>");

            checkBoxOn.Checked = settings.Enabled;
            if (settings.StoreList.Any())
            {
                settings.StoreList.ForEach(x => { ucStores.AddItem(x); });
            }

            // The enabled state is applied explicitly, because CheckedChanged fires only when
            // Checked actually changes value.
            checkBoxOn_CheckedChanged(null,null);
        }

        private void checkBoxOn_CheckedChanged(object sender, EventArgs e)
        {
            groupBoxStore.Enabled = checkBoxOn.Checked;
        }
    }
}

/*
 * Edits a settings record whose VALUE holds a serialized SysOptionKizAutoPosting. Object2Control
 * loads it into a check box, a minutes counter and a store-type list. Control2Object builds a new
 * object from those controls and serializes it back. The check box controls whether the other two
 * can be edited.
 */
#region

using System;
using System.Linq;
using System.Windows.Forms;
using ralraRex.BusinessObjects;
using ralraRex.CommonEx;

#endregion

namespace ralraRex.Client.Core.Constants
{
    public partial class UCSysOptionKizAutoPosting : UserControl,
        ISysOptionEditor
    {
        #region Constructor (стандартный конструктор, без операций над объектом данных)

        public UCSysOptionKizAutoPosting()
        {
            this.InitializeComponent();
        }

        #endregion

        #region ISysOptionEditor Members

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
            var option = new SysOptionKizAutoPosting();

            option.Enabled = this.checkBoxOn.Checked;
            option.Interval = (int) this.numericUpDownWait.Value;

            // Store types are saved only when the option is on, so a disabled option is stored
            // with an empty list.
            if (option.Enabled)
            {
                if (this.ucStores.Items.Any())
                {
                    foreach (var st in this.ucStores.Items)
                    {
                        option.StoreTypeList.Add(st.Guid);
                    }
                }
            }

            item.VALUE = SysOption.Serialize(option);
        }


        public void Object2Control(SYS_OPTION item)
        {
            // An empty or blank VALUE is replaced by a bare XML element, so deserialization still
            // returns an object.
            var option = SysOption.Deserialize<SysOptionKizAutoPosting>(
                !string.IsNullOrWhiteSpace(item.VALUE) ? item.VALUE : "<XML/>");

            this.checkBoxOn.Checked = option.Enabled;

            // The stored interval is clamped to the counter's 15–60 range, because assigning an
            // out-of-range value to a NumericUpDown throws. For example, 5 becomes 15, 90 becomes
            // 60 and 30 stays 30.
            this.numericUpDownWait.Value = option.Interval < (int) numericUpDownWait.Minimum
                ? (int) numericUpDownWait.Minimum
                : option.Interval > (int) numericUpDownWait.Maximum
                    ? (int) numericUpDownWait.Maximum
                    : option.Interval;

            if (option.StoreTypeList.Any()) option.StoreTypeList.ForEach(x => ucStores.AddItem(x));

            // Setting Checked raises CheckedChanged only when the value changes, so the handler is
            // called directly to match the counter and list to the loaded state.
            checkBoxOn_CheckedChanged(null, null);
        }

        #endregion

        #region Event Handlers

        private void checkBoxOn_CheckedChanged(object sender, EventArgs e)
        {
            this.numericUpDownWait.Enabled = this.checkBoxOn.Checked;

            this.groupBoxStoreType.Enabled = this.checkBoxOn.Checked;
        }

        #endregion
    }
}

/*
 * Edits a settings record whose VALUE holds a serialized SysOptionSetKizReadyState. A drop-down
 * lists the MdlpExchangeStage values by their Description text, and a check box holds one flag.
 * Object2Control and Control2Object copy both values between the controls and the record.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ralraRex.BusinessObjects;
using ralraRex.BusinessObjects.SysOptions;
using ralraRex.CommonEx;


namespace ralraRex.Client.Core.OptionsEx
{
    public partial class UCSysOptionSetKizReadyState : UserControl, ISysOptionEditor
    {
        public UCSysOptionSetKizReadyState()
        {
            InitializeComponent();
            // Init uses cbSelectStage, so it must run after InitializeComponent has created it.
            Init();
        }


        private void Init()
        {
            cbSelectStage.DisplayMember = "Description";
            cbSelectStage.ValueMember = "Value";

            // Each item pairs an enum value with the text of its Description attribute. An enum
            // value without that attribute gives a null lookup and throws here. Distinct drops
            // repeats when several names share one value.
            cbSelectStage.DataSource = Enum.GetValues(typeof(MdlpExchangeStage)).Cast<Enum>().Distinct()
                .Select(value => new
                {
                    Description = (Attribute.GetCustomAttribute(value.GetType().GetField(value.ToString()),
                        typeof(DescriptionAttribute)) as DescriptionAttribute).Description,
                    Value = value
                })
                .OrderBy(item => item.Value).ToList();
        }


        public UserControl Control => this;


        public Exception ValidateValues() => null;


        public void Control2Object(SYS_OPTION item)
        {
            var assignedSysOption = new SysOptionSetKizReadyState();

            // SelectedValue is the boxed enum from the Value member, so it casts straight back to
            // MdlpExchangeStage.
            assignedSysOption.SelectedStageValue = (MdlpExchangeStage) cbSelectStage.SelectedValue;
            assignedSysOption.ConsideDateEnterCirculation = checkBoxConsideDateEnterCirculation.Checked;

            item.VALUE = SysOption.Serialize(assignedSysOption);
        }


        public void Object2Control(SYS_OPTION item)
        {
            var assignedSysOption = SysOption.DeserializeOrDefault<SysOptionSetKizReadyState>(item.VALUE);

            // The drop-down selects the item whose Value equals the stored enum value.
            cbSelectStage.SelectedValue = assignedSysOption.SelectedStageValue;
            checkBoxConsideDateEnterCirculation.Checked = assignedSysOption.ConsideDateEnterCirculation;
        }
    }
}

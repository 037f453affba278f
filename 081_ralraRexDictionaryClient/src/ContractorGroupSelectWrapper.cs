namespace ralraRex.Dictionary.Client
{
    using ralraRex.Common;
    using ralraRex.Dictionary.BusinessObjects;
    using ralraRex.Dictionary.Server;

    public class ContractorGroupSelectWrapper : BaseWrapper
    {
        private const string pluginCode = "CONTRACTOR_GROUP";

        public ContractorGroupSelectWrapper()
        {
        }

        public long IdContractorGroup
        {
            get
            {
                return base.SelectedMasterId;
            }
            set
            {
                base.SelectedMasterId = value;
            }
        }

        public CONTRACTOR_GROUP ContractorGroup
        {
            get
            {
                var bl = (CONTRACTOR_GROUP_BL)BLProvider.Instance.GetBL(typeof(CONTRACTOR_GROUP_BL));
                // Each read loads again through the business layer, so no record is cached here.
                return (CONTRACTOR_GROUP)bl.Load(IdContractorGroup);
            }
        }

        protected override string PluginCode
        {
            get
            {
                return "CONTRACTOR_GROUP";
            }
        }
    }
}

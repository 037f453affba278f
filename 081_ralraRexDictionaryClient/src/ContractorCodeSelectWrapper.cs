/*
 * Lets a user pick a contractor code in the dictionary plugin and turns the chosen id back into a
 * record. The id is held in the base class's selected master id, and the record is loaded from it
 * on demand.
 */
namespace ralraRex.Dictionary.Client
{
    using ralraRex.Common;
    using ralraRex.Dictionary.BusinessObjects;
    using ralraRex.Dictionary.Server;

    internal class ContractorCodeSelectWrapper : BaseWrapper
    {
        private const string pluginCode = "CONTRACTOR_CODE";

        public ContractorCodeSelectWrapper()
        {
        }

        public long IdContractorCode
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

        public CONTRACTOR_CODE ContractorCode
        {
            get
            {
                var bl = (CONTRACTOR_CODE_BL)BLProvider.Instance.GetBL(typeof(CONTRACTOR_CODE_BL));
                // A fresh load runs on every read, so the result always follows the id that was
                // set last.
                return (CONTRACTOR_CODE)bl.Load(IdContractorCode);
            }
        }

        protected override string PluginCode
        {
            get
            {
                return "CONTRACTOR_CODE";
            }
        }
    }
}

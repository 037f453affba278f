/*
 * Lets a user pick a cure form unit in the dictionary plugin and turns the chosen id back into a
 * record. The id is stored in the base class's selected master id, and the record is loaded on
 * demand.
 */
namespace ralraRex.Dictionary.Client.PluginSelectWrappers
{
    using ralraRex.Common;
    using ralraRex.Dictionary.BusinessObjects;
    using ralraRex.Dictionary.Server;

    internal class CureFormUnitSelectWrapper : BaseWrapper
    {
        private const string pluginCode = "CURE_FORM_UNIT";

        public CureFormUnitSelectWrapper()
        {
        }

        public long IdCureFormUnit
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

        public CURE_FORM_UNIT CureFormUnit
        {
            get
            {
                var bl = (CURE_FORM_UNIT_BL)BLProvider.Instance.GetBL(typeof(CURE_FORM_UNIT_BL));
                // Each read runs a new load, so the record always matches the id that was set
                // last.
                return (CURE_FORM_UNIT)bl.Load(IdCureFormUnit);
            }
        }

        protected override string PluginCode
        {
            get
            {
                return "CURE_FORM_UNIT";
            }
        }
    }
}

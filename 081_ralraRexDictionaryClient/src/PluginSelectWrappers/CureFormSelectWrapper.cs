/*
 * Lets a user pick a cure form in the dictionary plugin and turns the chosen id back into a
 * record. The id is stored in the base class's selected master id, and the record is loaded on
 * demand.
 */
namespace ralraRex.Dictionary.Client.PluginSelectWrappers
{
    using ralraRex.Common;
    using ralraRex.Dictionary.BusinessObjects;
    using ralraRex.Dictionary.Server;

    internal class CureFormSelectWrapper : BaseWrapper
    {
        private const string pluginCode = "CURE_FORM";

        public CureFormSelectWrapper()
        {
        }

        public long IdCureForm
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

        public CURE_FORM CureForm
        {
            get
            {
                var bl = (CURE_FORM_BL)BLProvider.Instance.GetBL(typeof(CURE_FORM_BL));
                // Each read runs a new load for the current id.
                return (CURE_FORM)bl.Load(IdCureForm);
            }
        }

        protected override string PluginCode
        {
            get
            {
                return "CURE_FORM";
            }
        }
    }
}

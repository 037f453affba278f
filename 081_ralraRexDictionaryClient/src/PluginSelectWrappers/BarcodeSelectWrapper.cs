/*
 * Lets a user pick a barcode in the dictionary plugin and turns the chosen id back into a record.
 * The id is stored in the base class's selected master id, and the record is loaded on demand.
 */
namespace ralraRex.Dictionary.Client.PluginSelectWrappers
{
    using ralraRex.Common;
    using ralraRex.Dictionary.BusinessObjects;
    using ralraRex.Dictionary.Server;

    internal class BarcodeSelectWrapper : BaseWrapper
    {
        private const string pluginCode = "BAR_CODE";

        public BarcodeSelectWrapper()
        {
        }

        public long IdBarcode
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

        public BAR_CODE Barcode
        {
            get
            {
                var bl = (BAR_CODE_BL)BLProvider.Instance.GetBL(typeof(BAR_CODE_BL));
                // There is no caching; each read runs a new load.
                return (BAR_CODE)bl.Load(IdBarcode);
            }
        }

        protected override string PluginCode
        {
            get
            {
                return "BAR_CODE";
            }
        }
    }
}

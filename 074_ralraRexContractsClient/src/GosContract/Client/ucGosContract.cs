/*
 * Picker control for a contract dictionary that keeps the loaded contract object for the current
 * selection. Before the plugin form shows, BeforePluginShow handlers may cancel it or supply
 * supplier and goods ids, which become grid parameters. Filter reaches into the open form and
 * returns the filter object of its filter component.
 */
namespace ralraRex.Contracts.Client.GosContract.Client
{
    using ralraRex.CommonEx.Controls;
    using ralraRex.Contracts.Client.GosContract.BusinessObject;
    using ralraRex.MetaData.Client;
    using ralraRex.MetaData.Core;

    public class ucGosContract : MetaPluginDictionarySelectControl
    {
        public event GosContractsBeforePluginShowCancelEventHandler BeforePluginShow;

        protected override bool OnCancelValueChanging(DataRowItem value)
        {
            // The candidate is loaded and stored before the base call, so Contract already
            // reflects it during that call; the saved value restores it when the change is
            // cancelled.
            GOS_CONTRACT contract = this.Contract;
            this.Contract = new GosContractController().Load(value);
            bool cancel = base.OnCancelValueChanging(value);
            if (cancel)
            {
                this.Contract = contract;
            }
            return cancel;
        }

        protected override bool OnBeforePluginShow()
        {
            if (this.BeforePluginShow != null)
            {
                GosContractsBeforePluginShowCancelEventArgs e = new GosContractsBeforePluginShowCancelEventArgs();
                this.BeforePluginShow(this, e);
                if (e.Cancel)
                {
                    return false;
                }
                // Only positive ids are applied: 0, the default, leaves @ID_SUPPLIER as it was,
                // and the goods id below follows the same rule.
                if (e.IdSupplier > 0L)
                {
                    base.PluginForm.Grid(0).SetParameterValue("@ID_SUPPLIER", e.IdSupplier);
                }
                if (e.RequiredIdGoods > 0L)
                {
                    base.PluginForm.Grid(0).SetParameterValue("@REQUIRED_ID_GOODS", e.RequiredIdGoods);
                }
            }
            return true;
        }

        public GOS_CONTRACT Contract { get; private set; }

        public override string PluginMnemocode
        {
            get
            {
                return "GOS_CONTRACT";
            }
        }

        public GosContractFilter Filter
        {
            get
            {
                // Returns null when there is no live form or no ucGosContractFilter among its
                // components; the first match wins.
                if (((base.PluginForm != null) && !base.PluginForm.IsDisposed))
                {
                    foreach (IPluginComponent component in base.PluginForm.ComponentList)
                    {
                        ucGosContractFilter filter = component as ucGosContractFilter;
                        if (filter != null)
                        {
                            return filter.Filter;
                        }
                    }
                }
                return null;
            }
        }
    }
}

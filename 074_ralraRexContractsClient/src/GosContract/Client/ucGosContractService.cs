/*
 * Picker control for contract service rows. BeforePluginShow handlers may cancel opening, or pass
 * a contract id and a goods id into the first grid as parameters.
 */
namespace ralraRex.Contracts.Client.GosContract.Client
{
    using ralraRex.CommonEx.Controls;
    using ralraRex.MetaData.Client;
    using System.ComponentModel;

    public class ucGosContractService : MetaPluginDictionarySelectControl
    {
        private IContainer components;

        public event GosContractsServiceBeforePluginShowCancelEventHandler BeforePluginShow;

        protected override bool OnBeforePluginShow()
        {
            // With no subscribers, the form opens without any parameters being touched.
            if (this.BeforePluginShow != null)
            {
                GosContractsServiceBeforePluginShowCancelEventArgs e = new GosContractsServiceBeforePluginShowCancelEventArgs();
                this.BeforePluginShow(this, e);
                if (e.Cancel)
                {
                    return false;
                }
                // Unlike ucGosContract, presence is tested with HasValue, so a zero goods id or an
                // empty Guid is still sent.
                if (e.IdGosContract.HasValue)
                {
                    base.PluginForm.Grid(0).SetParameterValue("@ID_GOS_CONTRACT", e.IdGosContract);
                }
                if (e.IdGoods.HasValue)
                {
                    base.PluginForm.Grid(0).SetParameterValue("@ID_GOODS", e.IdGoods);
                }
            }
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the container only on explicit disposal, then lets the base class release
            // the rest.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
        }

        public override string PluginMnemocode
        {
            get
            {
                return "GOS_CONTRACT_SERVICE";
            }
        }
    }
}

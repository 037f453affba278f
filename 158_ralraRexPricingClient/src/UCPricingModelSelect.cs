/*
 * A dictionary selector for pricing models that keeps the loaded pricing model matching the chosen
 * item. The model is loaded through the business-layer object fetched in the constructor, and it
 * is restored to its previous value when the base class cancels a change.
 */
using ralraRex.CommonEx.Controls;
using ralraRex.Pricing.Server;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.Common;
using ralraRex.MetaData.Client;

namespace ralraRex.Pricing.Client
{
    public class UCPricingModelSelect : MetaPluginDictionarySelectControl
    {
        public UCPricingModelSelect()
        {
            // In design mode bl stays null, so GetModel is only usable at run time.
            if (!ralraRex.MetaData.Core.Utils.IsDesignMode(this))
                bl = (PRICING_PRICING_MODEL_BL)BLProvider.Instance.GetBL(typeof(PRICING_PRICING_MODEL_BL));
        }

        PRICING_PRICING_MODEL_BL bl;
        PRICING_PRICING_MODEL ppm;       

        protected override bool OnCancelValueChanging(DataRowItem value)
        {
            PRICING_PRICING_MODEL backup = ppm;
            // A null item or Id 0 clears the model; otherwise the model is loaded before the base
            // call runs.
            ppm = (value == null || value.Id == 0) ? null : GetModel(value.Id);
            bool b = base.OnCancelValueChanging(value);
            // True means the change was cancelled, so the earlier model is put back.
            if (b)
                ppm = backup;
            return b;
        }

        public PRICING_PRICING_MODEL Model { get { return ppm; } }

        public override string PluginMnemocode { get { return "PRICING_PRICING_MODEL"; } set { } }

        public PRICING_PRICING_MODEL GetModel(long id)
        {
            return bl.Load(id);
        }
    }
}

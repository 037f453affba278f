/*
 * Base for checks that need the pricing adprice scale for a document item. A derived class first
 * calls InitParameters to store an AdpriceScaleBaseParameter, then calls GetScale from its own
 * Check. GetScale builds a nested ProxyCalculator over the parameter's CachedPricing, feeds it the
 * environment's pricing environment and the item's pricing item, and returns what the base
 * calculator's GetAdpriceScale produces. The calculator takes the goods id from the item and the
 * supplier id from the environment's document details.
 */
using System;
using System.Data.SqlClient;
using ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters;
using ralraRex.MetaData.Server;
using ralraRex.MetaData.Cache;
using ralraRex.BusinessObjects;
using ralraRex.CommonEx;
using ralraRex.Dictionary.Server;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.Pricing.Compilation;
using ralraRex.SupplierDataCheck.Interfaces;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic
{
    abstract class AdpriceScaleBaseLogic : ISupplierDataCheckLogic
    {
        #region Implementation of ISupplierDataCheckLogic

        /// <summary>
        /// Set only through InitParameters. GetScale reads CachedPricing and Id from it, so it must
        /// be assigned before any call to GetScale.
        /// </summary>
        protected AdpriceScaleBaseParameter Parameter;

        #region Nested type: ProxyCalculator

        /// <summary>
        /// Adapts a check environment and item to the inputs CachedPricingCalculator reads. The
        /// base class is built with the cached pricing and null as its second argument.
        /// </summary>
        internal class ProxyCalculator : CachedPricingCalculator
        {
            private readonly ISupplierDataCheckEnvironmentDocumentDetails _details;
            private readonly ISupplierDataCheckItem _item;

            public ProxyCalculator(ISupplierDataCheckEnvironment environment, ISupplierDataCheckItem item, CachedPricing cachedPricing)
                : base(cachedPricing, null)
            {
                // An environment that does not implement
                // ISupplierDataCheckEnvironmentDocumentDetails leaves this null, and IdSupplier
                // then reports 0.
                _details = environment as ISupplierDataCheckEnvironmentDocumentDetails;
                _item = item;
                
            }

            #region Overrides of KernelPricingCalculator

            protected override long IdGoods
            {
                get { return _item.IdGoods; }
            }

            protected override bool Important
            {
                get
                {
                    throw new NotImplementedException();
                }
            }

            protected override long IdStore
            {
                get
                {
                    throw new NotImplementedException();
                }
            }

            protected override long IdSupplier
            {
                get { return _details == null ? 0 : _details.IdSupplier; }
            }

            protected override Guid IdGosContractGoods
            {
                get
                {
                    throw new NotImplementedException();
                }
            }

            #endregion

            public PRICING_ADPRICE_SCALE GetScale()
            {
                return GetAdpriceScale();
            }

        }
        #endregion

        
        protected PRICING_ADPRICE_SCALE GetScale(ISupplierDataCheckEnvironment environment, ISupplierDataCheckItem item)
        {
            // The object initializer sets the model's ID_PRICING_ADPRICE_SCALE_TYPE from
            // Parameter.Id before Init and InitPricingItem run on the calculator.
            ProxyCalculator calculator = new ProxyCalculator(environment, item, Parameter.CachedPricing) { Model = { ID_PRICING_ADPRICE_SCALE_TYPE = Parameter.Id } };
            // The environment must implement IHasPricingEnvironment and the item IHasPricingItem.
            // Otherwise these casts throw InvalidCastException.
            calculator.Init(((IHasPricingEnvironment)environment).PricingEnvironment);
            // The item's pricing item is wrapped in a FakePricingItem and passed with true as the
            // second argument. This must come after Init, in the order the calculator is set up
            // here.
            calculator.InitPricingItem(new FakePricingItem(((IHasPricingItem)item).PricingItem), true);
            PRICING_ADPRICE_SCALE scale = calculator.GetScale();
            return scale;
        }

        public void InitParameters(AdpriceScaleBaseParameter parameter)
        {
            // Rejecting null here keeps Parameter from being set to null through this method.
            if (parameter == null) throw new ArgumentNullException("parameter");
            Parameter = parameter;
        }

        void ISupplierDataCheckLogic.InitParameters(ISupplierDataCheckParameter parameter)
        {
            // A parameter of any other type throws InvalidCastException at the cast. A null
            // parameter casts to null and then fails with ArgumentNullException above.
            InitParameters((AdpriceScaleBaseParameter)parameter);
        }

        public abstract void Check(
            ISupplierDataCheckEnvironment environment,
            ISupplierDataCheckItem item,
            SupplierDataCheckValidationState state,
            IEntityCache cache,
            out string message,
            out string summaryMessage);
        

        #endregion
    }
}

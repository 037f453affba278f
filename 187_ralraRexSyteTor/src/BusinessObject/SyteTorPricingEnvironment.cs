/*
 * Gives the pricing engine a fixed environment: it holds one price list id, set once in the
 * constructor and read-only afterwards, and reports a single pricing source.
 */
using ralraRex.Pricing.Compilation;
using ralraRex.MetaData.Server;

namespace ralraRex.SyteTor.BusinessObject
{
    public class SyteTorPricingEnvironment : IPricingEnvironment
    {
        private readonly long _idSyteTor;

        public SyteTorPricingEnvironment(long idSyteTor)
        {
            _idSyteTor = idSyteTor;
        }

        public long IdSyteTor
        {
            get { return _idSyteTor; }
        }

        #region IPricingEnvironment Members

        public PricingSourceType PricingSource
        {
            // The same constant is returned whatever id the environment holds.
            get { return PricingSourceType.PriceListGardelia; }
        }

        #endregion
    }
}

using ralraRex.Common;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.MetaData.Server;

namespace ralraRex.Pricing.Server
{
    /// <summary>
    /// Data access for the PRICING_CONDITION table.
    /// </summary>
    public class PRICING_CONDITION_DALC : DALCBase
    {
        public PRICING_CONDITION_DALC()
            : base(typeof(PRICING_CONDITION), "PRICING_CONDITION")
        {
            this.mapper = new GoodMapper();
        }
    }
}

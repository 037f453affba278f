using System;
using System.Collections.Generic;
using ralraRex.SyteTor.Server;

namespace ralraRex.LabelPrinting.Client
{
    /// <summary>
    /// The calculated lot prices of the chain price lists, read once per price list (SyteTorBl.
    /// LoadLotPrices) until Reset. A lot the price list has no price for costs 0.
    /// </summary>
    public class SyteTorLotPriceCache
    {
        private readonly Dictionary<long, Dictionary<Guid, decimal>> prices = new Dictionary<long, Dictionary<Guid, decimal>>();

        public decimal GetPrice(Guid idLotGlobal, long idSyteTor)
        {
            Dictionary<Guid, decimal> lotPrices;
            if (!prices.TryGetValue(idSyteTor, out lotPrices))
            {
                lotPrices = new Dictionary<Guid, decimal>();
                foreach (var lotPrice in new SyteTorBl().LoadLotPrices(idSyteTor))
                {
                    lotPrices[lotPrice.IdLotGlobal] = lotPrice.Price;
                }
                prices[idSyteTor] = lotPrices;
            }
            decimal price;
            return lotPrices.TryGetValue(idLotGlobal, out price) ? price : 0m;
        }

        public void Reset()
        {
            prices.Clear();
        }
    }
}

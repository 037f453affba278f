/*
 * Reads LOT_PRICE rows through BusinessLogicBase, using LOT_PRICE_DALC over the table "LOT_PRICE".
 * LoadLotRetailPrice first asks PRICE_TYPE_BL for the retail price type, then filters the lot's
 * prices by that type and by the lot id.
 */
using System;
using System.Collections;
using ralraRex.Common;
using ralraRex.Common.Params;
using ralraRex.Interfaces;

namespace ralraRex.Server.Core
{
	public class LOT_PRICE_BL : BusinessLogicBase
	{
        private LOT_PRICE_DALC dalc = new LOT_PRICE_DALC();

        public override DALCBase mainDALC
        {
            get { return dalc; }
        }

        public LOT_PRICE Load(Int64 idLotPrice)
        {
            return (LOT_PRICE)GetObject(new ParamSet("ID_LOT_PRICE", idLotPrice));
        }

        public LOT_PRICE LoadLotRetailPrice(Int64 idLot)
        {
            PRICE_TYPE_BL priceTypeBL = (PRICE_TYPE_BL)BLProvider.Instance.GetBL(typeof(PRICE_TYPE_BL));
            PRICE_TYPE retailPriceType = priceTypeBL.LoadRetailPriceType();

            IList lstLotPrices = GetList((new ParamSet("ID_PRICE_TYPE",
                retailPriceType.IdPriceType).And(new ParamSet("ID_LOT", idLot))));

            // No match means the lot has no retail price and returns null, and exactly one match
            // is returned as is. Two or more matches break the one-retail-price-per-lot rule and
            // throw.
            if (lstLotPrices == null || lstLotPrices.Count == 0)
            {
                return null;
            }
            else if (lstLotPrices.Count == 1)
            {
                return (LOT_PRICE)lstLotPrices[0];
            }

            throw new Exception(@"В системе присутствует больше одной розничной 
                    цены для партии.");
        }
	}

	internal class LOT_PRICE_DALC : DALCBase
	{
		public LOT_PRICE_DALC()
            : base(typeof(LOT_PRICE), "LOT_PRICE", "LOT_PRICE")
		{
			// This DALC uses LowerMapper, whereas PRICE_TYPE_DALC uses GoodMapper.
			mapper = new DALCBase.LowerMapper();
		}
    }
}

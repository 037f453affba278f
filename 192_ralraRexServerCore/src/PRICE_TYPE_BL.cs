/*
 * Loads PRICE_TYPE rows from the table "PRICE_TYPE" through BusinessLogicBase, either by id or by
 * the retail flag. LOT_PRICE_BL relies on the retail lookup to decide which lot price it returns.
 */
using System;
using System.Collections;
using ralraRex.Common;
using ralraRex.Common.Params;
using ralraRex.Interfaces;

namespace ralraRex.Server.Core
{
	public class PRICE_TYPE_BL : BusinessLogicBase
	{
        private PRICE_TYPE_DALC dalc = new PRICE_TYPE_DALC();

        public override DALCBase mainDALC
        {
            get { return dalc; }
        }

        public PRICE_TYPE Load(Int64 idPriceType)
        {
            return (PRICE_TYPE) GetObject(new ParamSet("ID_PRICE_TYPE", idPriceType));
        }

        // Загружает единственный объект PRICE_TYPE с IS_RETAIL_PRICE == true
        public PRICE_TYPE LoadRetailPriceType()
        {
            IList lstPriceTypes = GetList((new ParamSet("IS_RETAIL_PRICE", true)));

            // If several types are flagged retail, the first in GetList's order wins and the rest
            // are ignored, unlike LOT_PRICE_BL, which throws on duplicates. When none is flagged,
            // the method returns null.
            if (lstPriceTypes != null && lstPriceTypes.Count > 0)
            {
                return (PRICE_TYPE)lstPriceTypes[0];
            }

            return null;
        }
	}

	internal class PRICE_TYPE_DALC : DALCBase
	{
		public PRICE_TYPE_DALC()
            : base(typeof(PRICE_TYPE), "PRICE_TYPE", "PRICE_TYPE")
		{
			mapper = new DALCBase.GoodMapper();
		}
    }
}

/*
 * Maps UnloadedByPrices values to Russian labels and parses stored names back into the enum,
 * falling back to MinLot. Instances act as list items that are equal when their price types match.
 */
using System;

namespace ExtRefSystemExport.BusinessObjects
{
	/// <summary>
	/// Класс-обертка для UnloadedByPrices
	/// Нужен для списков выбора и др.
	/// 08.11.2017
	/// </summary>
	[Serializable]
	public class UnloadedByPricesDescription
	{
		public static UnloadedByPrices GetPriceType(string code)
        {
        	Array arr = Enum.GetValues(typeof(UnloadedByPrices));
			foreach (UnloadedByPrices item in arr) 
			{
				// Both sides are lowercased, so "LOT" and "lot" both match Lot. Unknown text
				// returns MinLot, and a null code throws.
				if(item.ToString().ToLower() == code.ToLower())
				{
				    return item;
				}
			}
			return UnloadedByPrices.MinLot;
        }

        private UnloadedByPrices priceType;
        public UnloadedByPrices PriceType
        {
            get { return priceType; }
        }

        private string description;
        public string Description
        {
            get { return description; }
        }
        public UnloadedByPricesDescription(UnloadedByPrices priceType)
        {
            this.priceType = priceType;
            // Members other than Lot and MinLot leave the description null, so ToString then
            // returns null.
            switch(priceType)
            {
                case UnloadedByPrices.Lot:
                    description = "Выгружаем цену партии";
                    break;
                case UnloadedByPrices.MinLot:
                    description = "Выгружаем минимальную цену партий";
                    break;
            }
        }

        public override string ToString()
        {
            return description;
        }

        public override bool Equals(System.Object obj)
        {
            UnloadedByPricesDescription descr = obj as UnloadedByPricesDescription;
            // Any object that is not this wrapper, including null, is simply unequal. No base
            // comparison is made.
            return descr != null && descr.PriceType == PriceType;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
	}
}

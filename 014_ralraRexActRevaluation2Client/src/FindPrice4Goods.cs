using ralraRex.ActRevaluation2.BusinessObjects;

namespace ralraRex.ActRevaluation2.Client
{
	/// <summary>
	/// Поиск цены для поиска по средней цене
	/// </summary>
	internal class FindPrice4GoodsAvg : IFindPrice4Goods
	{
		/// <summary>
		/// _count starts at 1 in Init, which counts the seed item itself.
		/// </summary>
		private int _count;
		private decimal _price;

		/// <summary>
		/// Задает начальное значение полю поиска
		/// </summary>
		/// <param name="item"></param>
		public void Init(ACT_REVALUATION2_ITEM item)
		{
			// The price is normalised to a unit through DENOMINATOR/NUMERATOR, for example 120 * 1
			// / 10 gives 12. A NUMERATOR of zero throws DivideByZeroException.
			_price = item.OLD_PRICE * item.DENOMINATOR / item.NUMERATOR;
			_count = 1;
		}

		/// <summary>
		/// Вставка строки поиска для расчета
		/// </summary>
		/// <param name="goods"></param>
		public void In(ACT_REVALUATION2_ITEM goods)
		{
			_count++;
			_price += (goods.OLD_PRICE * goods.DENOMINATOR / goods.NUMERATOR);
		}

		/// <summary>
		/// Выводит сформированное значение цены
		/// </summary>
		/// <returns></returns>
		public bool Post(out decimal price)
		{
			price = 0;
			// If only the seed item was seen, no average exists and false is returned. With items
			// of 12 and 14, the result is 26 / 2 = 13.
			if (_count == 1)
			{
				return false;
			}
			price = _price / _count;
			return true;
		}
	}

	/// <summary>
	/// Поиск цены для поиска максимальной цены
	/// </summary>
	internal class FindPrice4GoodsMax : AbstractFindPrice4Goods
	{
        /// <summary>
        /// Сравнение строк поиска
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
		public override int In(ACT_REVALUATION2_ITEM x, ACT_REVALUATION2_ITEM y)
		{
			// Both prices are compared per unit after the same normalisation, so items packed
			// differently compare fairly.
			decimal xNwPrice = x.OLD_PRICE * x.DENOMINATOR / x.NUMERATOR,
			        xyPrice = y.OLD_PRICE * y.DENOMINATOR / y.NUMERATOR;
			return xNwPrice.CompareTo(xyPrice);
		}
	}

	/// <summary>
	/// Поиск цены для поиска минимальной цены
	/// </summary>
	internal class FindPrice4GoodsMin : FindPrice4GoodsMax
	{
        /// <summary>
        /// Сравнение строк поиска
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
		public override int In(ACT_REVALUATION2_ITEM x, ACT_REVALUATION2_ITEM y)
		{
			int result = base.In(x, y);
			// Flipping the sign reverses the Max comparison, so the base class then picks the
			// minimum.
			return result * -1;
		}
	}

	/// <summary>
	/// Поиск цены по наибольшей дате прихода
	/// </summary>
	internal class FindPrice4GoodsRecent : AbstractFindPrice4Goods
	{
        /// <summary>
        /// Сравнение строк поиска
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
		public override int In(ACT_REVALUATION2_ITEM x, ACT_REVALUATION2_ITEM y)
		{
			return x.LOT_INVOICE_DATE.CompareTo(y.LOT_INVOICE_DATE);
		}
	}

	/// <summary>
	/// Поиск цены по наименьшей дате прихода
	/// </summary>
	internal class FindPrice4GoodsStore : AbstractFindPrice4Goods
	{
        /// <summary>
        /// Сравнение строк поиска
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
		public override int In(ACT_REVALUATION2_ITEM x, ACT_REVALUATION2_ITEM y)
		{
			// The operands are swapped compared with Recent, so the earliest invoice date ranks
			// highest.
			return y.LOT_INVOICE_DATE.CompareTo(x.LOT_INVOICE_DATE);
		}
	}
}

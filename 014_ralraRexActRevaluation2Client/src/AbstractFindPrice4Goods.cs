using ralraRex.ActRevaluation2.BusinessObjects;

namespace ralraRex.ActRevaluation2.Client
{
    /// <summary>
    /// Поиск цены выбором одной строки: из строк того же товара остаётся та, что сравнением In(x, y)
    /// выше остальных; её цена (за единицу, OLD_PRICE * DENOMINATOR / NUMERATOR) и есть найденная.
    /// </summary>
    internal abstract class AbstractFindPrice4Goods : IFindPrice4Goods
    {
        private ACT_REVALUATION2_ITEM _seed;
        private ACT_REVALUATION2_ITEM _best;

        /// <summary>
        /// Сравнение строк поиска: больше нуля - строка x предпочтительнее y
        /// </summary>
        public abstract int In(ACT_REVALUATION2_ITEM x, ACT_REVALUATION2_ITEM y);

        public void Init(ACT_REVALUATION2_ITEM item)
        {
            _seed = item;
            _best = item;
        }

        public void In(ACT_REVALUATION2_ITEM goods)
        {
            if (In(goods, _best) > 0)
                _best = goods;
        }

        /// <summary>
        /// Ложь, если ни одна другая строка не оказалась предпочтительнее исходной (цена не меняется).
        /// </summary>
        public bool Post(out decimal price)
        {
            price = 0;
            if (ReferenceEquals(_best, _seed))
                return false;
            price = _best.OLD_PRICE * _best.DENOMINATOR / _best.NUMERATOR;
            return true;
        }
    }
}

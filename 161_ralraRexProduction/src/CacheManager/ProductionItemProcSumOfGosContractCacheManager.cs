/*
 * Keeps one process-wide ProductionItemProcSumOfGosContract value behind the lazily created Cacher
 * instance. SetValue overwrites it, and GetValue returns the last stored value, or the type's
 * default before any SetValue.
 */
using ralraRex.Production.BusinessObjects;

namespace ralraRex.Production.CacheManager
{
    /// <summary>
    /// Класс кэширует сумму признанных документов Массового питания
    /// </summary>
    class ProductionItemProcSumOfGosContractCacheManager
    {
        private ProductionItemProcSumOfGosContract _item;
        private static ProductionItemProcSumOfGosContractCacheManager _cacher;

        public static ProductionItemProcSumOfGosContractCacheManager Cacher
        {
            get
            {
                if (_cacher == null)
                {
                    _cacher = new ProductionItemProcSumOfGosContractCacheManager();                    
                }
                return _cacher;
            }
        }

        /// <summary>
        /// Replaces the value outright; nothing is merged or checked.
        /// </summary>
        public void SetValue(ProductionItemProcSumOfGosContract newValue)
        {
            _item = newValue;
        }

        public ProductionItemProcSumOfGosContract GetValue()
        {
            return _item;
        }
    }   
}

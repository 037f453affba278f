/*
 * Keeps one process-wide list of ProductionItemProcQuantityOfGosContract records, reached through
 * the lazily created Cacher instance. SetList replaces the whole list, and GetValue returns the
 * first record that matches a predicate.
 */
using System.Collections.Generic;
using ralraRex.Production.BusinessObjects;

namespace ralraRex.Production.CacheManager
{
    /// <summary>
    /// Класс кэширует количество признанных документов Массового питания
    /// </summary>
    public class ProductionItemProcQuantityOfGosContractCacheManager
    {
        private List<ProductionItemProcQuantityOfGosContract> _items;
        private static ProductionItemProcQuantityOfGosContractCacheManager _cacher;

        public static ProductionItemProcQuantityOfGosContractCacheManager Cacher
        {
            get
            {
                if (_cacher == null)
                {
                    _cacher = new ProductionItemProcQuantityOfGosContractCacheManager();                    
                }
                return _cacher;
            }
        }

        public void SetList(List<ProductionItemProcQuantityOfGosContract> newList)
        {
            // Stores the caller's list instance itself, so later changes to that list show up
            // here.
            _items = newList;
        }

        public ProductionItemProcQuantityOfGosContract GetValue(System.Predicate<ProductionItemProcQuantityOfGosContract> match)
        {
            // SetList must have been called first, since _items starts out null. If nothing
            // matches, the type's default is returned.
            return _items.Find(match);
        }
    }   
}

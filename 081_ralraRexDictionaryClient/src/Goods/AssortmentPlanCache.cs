/*
 * Answers whether a goods item is in a contractor's active assortment plan. It queries the
 * database once per goods item and keeps each answer, negative ones included, until the contractor
 * changes.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using ralraRex.MetaData.Server;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.Goods
{
    public class AssortmentPlanCache
    {
        readonly Dictionary<long, bool> _cache = new Dictionary<long, bool>();
        long _idContractor = 0;

        public bool ExistsInAssortmentPlan(long idGoods, long idContractor)
        {
            // A different contractor clears all cached answers. The switch happens before the zero
            // checks, so a call with contractor 0 also empties the cache. For example, the calls
            // (goods 5, contractor 7), (6, 7) and (5, 8) query the database three times.
            if (_idContractor != idContractor)
            {
                _idContractor = idContractor;
                _cache.Clear();
            }

            if (_idContractor == 0)
                return false;

            if (idGoods == 0)
                return false;

            return ExistsInCache(idGoods);
        }

        bool ExistsInCache(long idGoods)
        {
            if (!_cache.ContainsKey(idGoods))
            {
                bool value = GetAssortmentPlanGoods(idGoods);
                _cache.Add(idGoods, value);
            }
            return _cache[idGoods];
        }

        private bool GetAssortmentPlanGoods(long idGoods)
        {
            // The query returns 1 only when a row with a null date_deleted exists; when there is
            // no such row, the scalar counts as false.
            object v = CustomDataService.ExecText(
              @"select 1 
          where exists (select null 
                        from assortment_plan ap 
                        where ap.id_goods = @id_goods 
                        and ap.id_contractor=@id_contractor                        
                        and ap.date_deleted is null)",
              CustomDataService.CreateSqlParameter("@id_goods", System.Data.SqlDbType.BigInt, idGoods),
              CustomDataService.CreateSqlParameter("@id_contractor", System.Data.SqlDbType.BigInt, _idContractor)
              ).AsScalar();

            return v != null && Utils.GetBool(v);
        }
    }
}

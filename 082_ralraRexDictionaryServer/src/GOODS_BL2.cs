/*
 * Adds goods operations beyond the standard dictionary calls. It loads one record through a
 * SqlLoader over MV_GOODS, merges two goods through a stored procedure and suggests dosage values
 * for a search key. It also answers two checks with SQL scalar functions. The loader and
 * CollapseGoods share the DataService_BL created in the constructor, and SuggestDosage uses that
 * service's connection string. The two checks open their own connections through
 * DataService_BL.CreateConnection and query with Dapper.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

using Dapper;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData.Server;

namespace ralraRex.Dictionary.Server
{
    /// <summary>
    /// Бизнес-логика сервиса номенклатуры
    /// </summary>
    public class GOODS_BL2 : ServerComponent
    {
        DataService_BL _dataService;
        ralraRex.MetaData.Server.SqlLoader<GOODS> _loader;
        /// <summary>
        /// Конструктор
        /// </summary>
        public GOODS_BL2()
    	{
            _dataService = new DataService_BL();
            // The loader is built over the same DataService_BL instance that CollapseGoods
            // executes through.
            _loader = new SqlLoader<GOODS>("MV_GOODS", _dataService);
        }

        /// <summary>
        /// Возвращает запись по ключу
        /// </summary>
        /// <param name="idGoods">Id записи</param>
        /// <returns>номенклатура</returns>
        public GOODS Load(long idGoods)
        {
            return _loader.LoadById(idGoods);
        }

        /// <summary>
        /// Объединяет наименования
        /// </summary>
        /// <param name="goods1">ссылка</param>
        /// <param name="goods2">дублирующий</param>
        public void CollapseGoods(long goods1, long goods2)
        {
            // The ids are formatted into the EXEC text; for example, 10 and 25 give "EXEC
            // USP_GOODS_COLLAPSE 10, 25". The returned reader is disposed at once, and its results
            // are not read.
            using (var reader = _dataService.Execute(String.Format("EXEC USP_GOODS_COLLAPSE {0}, {1}", goods1, goods2))) { }
        }

        /// <summary>
        /// Возвращает список возможных значений для колонки DOSAGE
        /// </summary>
        /// <param name="key">Ключ для поиска</param>
        /// <returns>Список значений</returns>
        public IEnumerable<string> SuggestDosage(string key)
        {
            List<string> result = new List<string>();
            using (var conn = new SqlConnection(_dataService.ConnectionString))
            {
                using (SqlCommandEx cmd = new SqlCommandEx("USP_GOODS_DOSAGE_SUGGEST", conn))
                {
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    cmd.Parameters.Add(new SqlParameter("@KEY", System.Data.SqlDbType.VarChar)).Value = key;
                    conn.Open();
                    using (var reader = cmd.SqlCommand.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            string s = reader.GetString(0);
                            // Empty strings are dropped, so the result holds only non-empty values
                            // from the first column. A key with no rows gives an empty list.
                            if (!String.IsNullOrEmpty(s))
                                result.Add(s);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Вызывает FN_IsGoodsLinkedToEs
        /// </summary>
        /// <param name="IdGoods">Id Goods</param>
        /// <returns>результат</returns>
        public bool IsGoodsLinkedToEs(long IdGoods)
        {
            using (var conn = DataService_BL.CreateConnection())
            {
                // Dapper binds the anonymous object's IdGoods property to @IdGoods. FirstOrDefault
                // yields false if no row comes back.
                return conn.Query<bool>("SELECT [a] = dbo.FN_IsGoodsLinkedToEs(@IdGoods)", new { IdGoods }).FirstOrDefault();
            }
        }

        public bool IsMeCenter8HasEsLink()
        {
            using (var conn = DataService_BL.CreateConnection())
            {
                // Takes no parameters and, as above, reads the scalar function's single value,
                // with false when no row is returned.
                return conn.Query<bool>("SELECT [a] = dbo.FN_IsMeCenter8HasEsLink()").FirstOrDefault();
            }
        }

    }
}

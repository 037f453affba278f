using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Dapper;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData;
using ralraRex.MetaData.Server;

namespace ralraRex.Dictionary.Client
{
    /// <summary>
    /// Сравнение номенклатуры при поиске дублей: список эталонных позиций с найденными к ним
    /// дублями (редактируемый объект формы дублей).
    /// </summary>
    public class GoodsComparer : IBusinessObject
    {
        private readonly List<EtalonGoods> _etalons = new List<EtalonGoods>();

        /// <summary>
        /// Эталонные позиции; у каждой - её дубли.
        /// </summary>
        public List<EtalonGoods> Etalons
        {
            get { return _etalons; }
        }

        /// <summary>
        /// Товары справочника, в наименовании которых есть первое слово input, с рейтингом - долей
        /// слов input (без учёта регистра), найденных среди слов наименования товара.
        /// </summary>
        public List<RATED_GOODS> SearchGoodsList(string input)
        {
            string[] words = Words(input);
            if (words.Length == 0)
                return new List<RATED_GOODS>();

            const string SQL = @"
SELECT G.ID_GOODS, GOODS_NAME = G.NAME, PRODUCER_NAME = P.NAME, COUNTRY_NAME = C.NAME
FROM dbo.GOODS AS G
    LEFT JOIN dbo.PRODUCER AS P ON P.ID_PRODUCER = G.ID_PRODUCER
    LEFT JOIN dbo.COUNTRY AS C ON C.ID_COUNTRY = P.ID_COUNTRY
WHERE G.NAME LIKE @FIRST_WORD";
            List<RATED_GOODS> result;
            using (var connection = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
            {
                connection.OpenConnection();
                result = connection.Query<RATED_GOODS>(SQL, new { FIRST_WORD = "%" + words[0] + "%" }).ToList();
            }
            foreach (RATED_GOODS goods in result)
            {
                string[] goodsWords = Words(goods.GOODS_NAME);
                goods.Rating = Math.Round(words.Count(w => goodsWords.Contains(w)) * 100m / words.Length, 2);
            }
            return result;
        }

        private static string[] Words(string text)
        {
            return (text ?? string.Empty).ToUpperInvariant().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        }

        #region IBusinessObject
        public long RowId
        {
            get { return 0; }
        }

        public Guid RowGuid
        {
            get { return Guid.Empty; }
        }

        public string RowText
        {
            get { return "Определение дублей номенклатуры"; }
        }
        #endregion
    }
}

using System.ComponentModel;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client
{
    /// <summary>
    /// Товар справочника, найденный по наименованию (GoodsComparer.SearchGoodsList), с рейтингом
    /// совпадения: долей слов искомого наименования, найденных в наименовании товара, в процентах.
    /// </summary>
    public class RATED_GOODS
    {
        public long ID_GOODS { get; set; }

        [TableField, DisplayName("Наименование")]
        public string GOODS_NAME { get; set; }

        [TableField, DisplayName("Производитель")]
        public string PRODUCER_NAME { get; set; }

        [TableField, DisplayName("Страна")]
        public string COUNTRY_NAME { get; set; }

        [TableField, DisplayName("Рейтинг")]
        public decimal Rating { get; set; }
    }
}

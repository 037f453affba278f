using System;
using System.ComponentModel;

namespace ralraRex.Scales.Model
{
    /// <summary>
    /// Товар весов
    /// </summary>
    public class ScalesGoods
    {
        /// <summary>
        /// Код
        /// </summary>
        public Guid IdGoodsGUID { get; set; }

        /// <summary>
        /// Numeric goods key, used when saving barcodes, alongside the GUID key used by the other
        /// database calls.
        /// </summary>
        public long IdGoods { get; set; }

        /// <summary>
        /// Наименование
        /// </summary>
        [Description("Наименование")]
        public string Name { get; set; }

        /// <summary>
        /// Наименование на весах (первые 28 символов)
        /// </summary>
        [Description("Наименование на весах (первые 28 символов)")]
        public string ScalesName
        {
            get
            {
                // Null, blank and short names come back unchanged; a 40-character name is cut to
                // its first 28 characters.
                if (string.IsNullOrWhiteSpace(Name) || Name.Length <= 28)
                    return Name;
                return Name.Substring(0, 28);
            }
        }

        /// <summary>
        /// Код товара
        /// </summary>
        [Description("Код товара")]
        public string Code { get; set; }

        /// <summary>
        /// Страна
        /// </summary>
        [Description("Страна")]
        public string Country { get; set; }

        /// <summary>
        /// Код на весах
        /// </summary>
        [Description("Код на весах")]
        public int? ScalesCode { get; set; }

        /// <summary>
        /// Минимальная цена партии
        /// </summary>
        [Description("Минимальная цена партии")]
        public decimal? PriceMin { get; set; }

        /// <summary>
        /// Максимальная цена партии
        /// </summary>
        [Description("Максимальная цена партии")]
        public decimal? PriceMax { get; set; }

        /// <summary>
        /// Количество различных цен
        /// </summary>
        [Description("Количество различных цен")]
        public int? PriceCount { get; set; }

        /// <summary>
        /// Цена
        /// </summary>
        [Description("Цена за 1 кг.")]
        public string Price
        {
            get
            {
                // One distinct price shows PriceMax alone, several show a min..max range, for
                // example "12.50..14.00", and no count shows "(нет)".
                if (PriceCount != null && PriceCount.Value > 0)
                {
                    // This assumes PriceMin and PriceMax are filled whenever PriceCount is
                    // positive, or Value throws.
                    if (PriceCount.Value == 1)
                        return PriceMax.Value.ToString("0.00");
                    return $"{PriceMin.Value.ToString("0.00")}..{PriceMax.Value.ToString("0.00")}";
                }
                return "(нет)";
            }
        }

        /// <summary>
        /// Used for display as "[code] name (country)".
        /// </summary>
        public override string ToString()
        {
            return $"[{Code}] {Name} ({Country})";
        }
    }
}

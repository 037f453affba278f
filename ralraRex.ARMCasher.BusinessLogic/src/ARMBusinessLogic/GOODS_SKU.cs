/*
 * Holds one goods row of the selection window: identity and descriptive text, figures aggregated
 * from its lots, goods flags, and the lots themselves in StockList. The type carries data only:
 * whoever builds it fills the aggregate fields, and nothing here recomputes them from StockList.
 * It also implements IGoodsSKUGoodsColor and ISortManager and can be turned into a plain GOODS
 * with an explicit cast.
 */
using System;
using System.Collections.Generic;
using ralraRex.ARMBusinessLogic.Interfaces;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Товар в окне подбора: свод партий товара на остатках (доступно всего, цены от и до, ближайший
    /// срок годности) и признаки товара.
    /// </summary>
    public class GOODS_SKU : IGoodsSKUGoodsColor, ISortManager
    {
        public long ID_GOODS { get; set; }

        public Guid ID_GOODS_GLOBAL { get; set; }

        public string CODE { get; set; }

        public string GOODS_NAME { get; set; }

        public string GOODS_NAME_SHORT { get; set; }

        public string TRADE_NAME { get; set; }

        public string SUBSTANCE { get; set; }

        public string SUBSTANCE_LAT { get; set; }

        public string PRODUCER_NAME { get; set; }

        public string STORE_PLACE_NAME { get; set; }

        public string DESCRIPTION { get; set; }

        public string GCC { get; set; }

        public string GOODS_KIND { get; set; }

        public string FTG { get; set; }

        public string CONSUMER_CATEGORY { get; set; }

        /// <summary>Наименьшая цена партий.</summary>
        public decimal LOT_PRICE_VAT { get; set; }

        /// <summary>Наибольшая цена партий.</summary>
        public decimal PRICE_MAX { get; set; }

        /// <summary>Доступно всего (в целых упаковках).</summary>
        public decimal ACCESSIBLE { get; set; }

        public decimal RESERVE { get; set; }

        public int PICKED_QUANTITY { get; set; }

        public decimal RATING { get; set; }

        public decimal MARGIN { get; set; }

        public decimal MARGIN_DISPLAY { get; set; }

        public decimal SCALING_RATIO_FACTOR { get; set; }

        /// <summary>Ближайший срок годности.</summary>
        public DateTime BEST_BEFORE { get; set; }

        public DateTime BEST_BEFORE_SORT { get; set; }

        public bool IS_KIZ { get; set; }

        public bool NO_LIQUID { get; set; }

        public bool RISK_ISG { get; set; }

        public bool JNVLS { get; set; }

        public bool PKKN { get; set; }

        /// <summary>
        /// It starts as an empty list, and the setter replaces null with a new empty list, so
        /// StockList is never null.
        /// </summary>
        private List<STOCK_DETAIL> _stockList = new List<STOCK_DETAIL>();

        /// <summary>Партии товара.</summary>
        public List<STOCK_DETAIL> StockList
        {
            get { return _stockList; }
            set { _stockList = value ?? new List<STOCK_DETAIL>(); }
        }

        public int? MarginInt
        {
            // Math.Round on a decimal rounds halves to even, so 12.5 gives 12 and 13.5 gives 14;
            // the value is never null, and a margin outside the int range throws OverflowException
            // on the cast.
            get { return (int?)Math.Round(MARGIN); }
        }

        /// <summary>Товар строки окна подбора как товар кассы.</summary>
        public static explicit operator GOODS(GOODS_SKU sku)
        {
            // A null row converts to null; only the id, global id, code, name and description are
            // copied, and every other GOODS field keeps its default.
            return sku == null ? null : new GOODS
            {
                ID_GOODS = sku.ID_GOODS,
                ID_GOODS_GLOBAL = sku.ID_GOODS_GLOBAL,
                CODE = sku.CODE,
                GOODS_NAME = sku.GOODS_NAME,
                DESCRIPTION = sku.DESCRIPTION
            };
        }
    }
}

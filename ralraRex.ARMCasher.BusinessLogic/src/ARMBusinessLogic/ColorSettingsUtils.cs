/*
 * Picks row background and font colours for goods grids, from the cash register's settings in
 * AppConfigurator and from a few fixed colours. Each method checks its rules in priority order and
 * returns the first match, so when a row fits several rules the earlier one wins. Color.Empty is
 * returned for null input or when no rule applies. The ProApteka variants look only at whether a
 * stock row belongs to a marketing event.
 */
using System;
using System.Drawing;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Цвета строк таблиц товара по настройкам кассы: фон по сроку годности и виду партии,
    /// шрифт для товаров по программе "Моё здоровье" и для товаров маркетинговых акций.
    /// Color.Empty — цвет не меняется.
    /// </summary>
    public static class ColorSettingsUtils
    {
        /// <summary>Откуда строка: остатки, аналоги, замены.</summary>
        public enum SourceColorSetting
        {
            /// <summary>
            /// Only Analog changes a result; Stock and Replacement fall through to the other
            /// checks.
            /// </summary>
            Stock,
            Analog,
            Replacement
        }

        /// <summary>Цвет шрифта товаров маркетинговых акций.</summary>
        public static readonly Color MarketingFontColor = Color.DarkGreen;

        /// <summary>Цвет фона товаров маркетинговых акций.</summary>
        public static readonly Color MarketingBackColor = Color.Honeydew;

        /// <summary>Цвет шрифта товаров только для участников программы "Моё здоровье".</summary>
        public static readonly Color MyHealthFontColor = Color.DarkBlue;

        public static Color GetCellColor(CHEQUE_ITEM item)
        {
            if (item == null)
                return Color.Empty;
            // A scaling factor strictly between 0 and 1 means part of a pack: 0.5 gets the
            // disassembly colour, while 0 or 1 falls through to the best-before colour.
            if (item.IsRatioDisassemled || (item.SCALING_RATIO_FACTOR > 0 && item.SCALING_RATIO_FACTOR < 1))
                return AppConfigurator.DisassmRecordColor;
            return AppConfigurator.GetExpirePeriodColor(item.BEST_BEFORE);
        }

        public static Color GetCellColor(STOCK_DETAIL detail, SourceColorSetting source)
        {
            if (detail == null)
                return Color.Empty;
            // View-only rows take precedence, so a view-only analog still gets the view-only
            // colour.
            if (detail.ONLY_VIEW)
                return AppConfigurator.ViewOnlyColorRGB;
            if (source == SourceColorSetting.Analog || detail.IS_ANALOG)
                return AppConfigurator.AnalogColorRGB;
            if (detail.SCALING_RATIO_FACTOR > 0 && detail.SCALING_RATIO_FACTOR < 1)
                return detail.ID_GOODS == 0 ? AppConfigurator.ServicesColor : AppConfigurator.DisassmRecordColor;
            if (detail.IS_ACCEL)
                return AppConfigurator.AcceleratorColorRGB;
            return AppConfigurator.GetExpirePeriodColor(detail.BEST_BEFORE);
        }

        public static Color GetCellColor(COMPENSATED_DISCOUNT_DETAIL detail)
        {
            // Rows with IS_MY_HEALTH_ONLY get the marketing background colour here.
            return detail != null && detail.IS_MY_HEALTH_ONLY ? MarketingBackColor : Color.Empty;
        }

        public static Color GetFontColor(bool isMarketingGoods)
        {
            return isMarketingGoods ? MarketingFontColor : Color.Empty;
        }

        public static Color GetFontColor(STOCK_DETAIL detail)
        {
            return detail != null && detail.IS_MY_HEALTH_ONLY ? MyHealthFontColor : Color.Empty;
        }

        public static Color GetFontColor(COMPENSATED_DISCOUNT_DETAIL detail)
        {
            return detail != null && detail.IS_MY_HEALTH_ONLY ? MyHealthFontColor : Color.Empty;
        }

        public static Color GetProAptekaCellColor(bool isMarketingGoods)
        {
            return isMarketingGoods ? MarketingBackColor : Color.Empty;
        }

        public static Color GetProAptekaCellColor(STOCK_DETAIL detail)
        {
            return GetProAptekaCellColor(IsMarketing(detail));
        }

        public static Color GetProAptekaFontColor(STOCK_DETAIL detail)
        {
            return GetFontColor(IsMarketing(detail));
        }

        private static bool IsMarketing(STOCK_DETAIL detail)
        {
            // A row counts as marketing if it is flagged directly, or if its PROFIT is a goods-day
            // or sale-quantity event; a null PROFIT only skips the second test.
            return detail != null && (detail.IS_GARRONEX_MARKETING_EVENT_GOODS ||
                (detail.PROFIT != null && (detail.PROFIT.IsMarketingEventOfTypeGoodsDay || detail.PROFIT.IsMarketingEventOfTypeSaleQuantity)));
        }
    }
}

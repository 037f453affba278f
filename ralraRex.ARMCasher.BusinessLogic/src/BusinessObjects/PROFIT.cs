using System;

namespace ralraRex.ARMCasher.BusinessObjects
{
    /// <summary>
    /// Доходность партии: наценка и бонусы по маркетинговым договорам (в процентах от цены
    /// продажи или в рублях за единицу). Бонусы провизора — рубли за единицу, начисляемые
    /// сотруднику за продажу.
    /// </summary>
    public class PROFIT
    {
        /// <summary>Наценка партии, %.</summary>
        public decimal Margin { get; set; }

        /// <summary>Бонусная наценка по договору ProApteka, %.</summary>
        public decimal BonusMarginProApteka { get; set; }

        /// <summary>Бонусная наценка по договору с производителем (EF), %.</summary>
        public decimal BonusMarginEF { get; set; }

        /// <summary>Бонус категорийной группы, %.</summary>
        public decimal BonusCategoricalGroup { get; set; }

        /// <summary>Обратная наценка (ретро-бонус поставщика), %.</summary>
        public decimal BackMargin { get; set; }

        /// <summary>Бонус провизора за единицу по акции "Товар дня" (ProApteka), руб.</summary>
        public decimal BonusProvisorProAptekaGoodsDay { get; set; }

        /// <summary>Бонус провизора за единицу по акции на количество продаж (ProApteka), руб.</summary>
        public decimal BonusProvisorProAptekaSaleQuantity { get; set; }

        /// <summary>Бонус провизора за единицу по договору с производителем (EF), руб.</summary>
        public decimal BonusProvisorEF { get; set; }

        /// <summary>Дополнительный бонус по контингенту, %.</summary>
        public decimal BonusAddContingent { get; set; }

        /// <summary>Дополнительный бонус по контингенту "плюс", %.</summary>
        public decimal BonusAddContingentPlus { get; set; }

        /// <summary>Дополнительный бонус за продажу по интернет-заказу, %.</summary>
        public decimal BonusAddSaleInternetOrder { get; set; }

        /// <summary>Упущенная доходность за единицу, если рекомендованный товар не продан, руб.</summary>
        public decimal SkipProfit { get; set; }

        /// <summary>Бонус провизора за единицу: сумма бонусов провизора, руб.</summary>
        public decimal BonusProvisor
        {
            get { return BonusProvisorProAptekaGoodsDay + BonusProvisorProAptekaSaleQuantity + BonusProvisorEF; }
        }

        /// <summary>Партия участвует в акции "Товар дня".</summary>
        public bool IsMarketingEventOfTypeGoodsDay
        {
            get { return BonusProvisorProAptekaGoodsDay > 0; }
        }

        /// <summary>Партия участвует в акции на количество продаж.</summary>
        public bool IsMarketingEventOfTypeSaleQuantity
        {
            get { return BonusProvisorProAptekaSaleQuantity > 0; }
        }

        /// <summary>
        /// Бонус сотруднику (в кошелёк) за продажу quantity единиц товара, руб.
        /// </summary>
        public decimal GetBonusPurse(Guid idGoodsGlobal, decimal quantity)
        {
            return Math.Round(BonusProvisor * quantity, 2);
        }

        /// <summary>
        /// Суммарная доходность, %: наценка и бонусные наценки за вычетом скидки discountPercent.
        /// </summary>
        public decimal GetMarginalitySummary(decimal discountPercent)
        {
            return Margin + BonusMarginProApteka + BonusMarginEF + BonusCategoricalGroup + BackMargin
                + BonusAddContingent + BonusAddContingentPlus + BonusAddSaleInternetOrder - discountPercent;
        }
    }
}

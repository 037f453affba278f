using ralraRex.MetaData.Server;

namespace ralraRex.Pricing.Compilation
{
    /// <summary>
    /// Позиция плана ассортимента
    /// </summary>
    public class AssortmentPlanPosition : IAssortmentPlanPosition
    {
        /// <summary>
        /// Ссылка на товар
        /// </summary>
        [DataProperty("ID_GOODS")]
        public long IdGoods { get; set; }
        /// <summary>
        /// Ссылка на поставщика
        /// </summary>
        [DataProperty("ID_CONTRACTOR")]
        public long IdContractor { get; set; }
        /// <summary>
        /// Цена продажи
        /// </summary>
        [DataProperty]
        public decimal PRICE_SAL { get; set; }
        /// <summary>
        /// Цена продажи при расчете торговой надбавки
        /// </summary>
        [DataProperty]
        public decimal ADPRICE_SAL { get; set; }
        /// <summary>
        /// Минимальная цена торговой надбавки
        /// </summary>
        [DataProperty]
        public decimal MIN_ADPRICE { get; set; }
        /// <summary>
        /// Максимальная цена торговой надбавки
        /// </summary>
        [DataProperty]
        public decimal MAX_ADPRICE { get; set; }
    }
}

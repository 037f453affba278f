using System;
using ralraRex.Interfaces;

namespace ralraRex.ARMBusinessLogic.Interfaces
{
    /// <summary>
    /// Рекомендация товара покупателю, упорядочиваемая по группам товаров: рекомендация, товар
    /// (по коду рекомендации), порядок поступления и место в показанном списке.
    /// </summary>
    public class RecomendationForSorting
    {
        public RecomendationForSorting(IRecommendation recommendation, long idGoods, int addedNumber)
        {
            Id = Guid.NewGuid();
            Recommendation = recommendation;
            ID_GOODS = idGoods;
            AddedNumber = addedNumber;
            ShownPosition = -1;
        }

        public Guid Id { get; private set; }

        public IRecommendation Recommendation { get; private set; }

        /// <summary>Товар рекомендации в справочнике кассы (0 — не найден).</summary>
        public long ID_GOODS { get; private set; }

        /// <summary>Порядковый номер поступления рекомендации.</summary>
        public int AddedNumber { get; private set; }

        /// <summary>Место в показанном списке (-1 — не показана).</summary>
        public int ShownPosition { get; set; }
    }
}

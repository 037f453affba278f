namespace ralraRex.RecipeAPI.Server.Entities {
    /// <summary>
    /// Per-item data from an internet order; each null member is left out of the item's XML rather
    /// than written as an empty node.
    /// </summary>
    public class AdditionInfoFromInternetOrder {
        /// <summary>
        /// Идентификатор бенефиция
        /// </summary>
        public long? RECIPE_BENEFIT_ID { get; set; }
        /// <summary>
        /// Код товара с фасовкой, указанной в ЭР по бенефицию
        /// </summary>
        public int? RECIPE_PACKING { get; set; }
        /// <summary>
        /// Сумма, которую ЭР покроет
        /// </summary>
        public decimal? RECIPE_BENEFIT_AMOUNT { get; set; }
    }
}

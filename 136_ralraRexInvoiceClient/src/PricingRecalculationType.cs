namespace ralraRex.Invoice.Client
{
    /// <summary>
    /// Способ пересчета цен строк накладной (выбор в AskRecalcItemsForm): по модели ценообразования,
    /// по цене, на процент, по последней цене партий.
    /// </summary>
    public enum PricingRecalculationType
    {
        Model,
        Price,
        Percent,
        LastPrice
    }
}

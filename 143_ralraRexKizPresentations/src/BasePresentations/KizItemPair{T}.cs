namespace ralraRex.Kiz.Presentations.BasePresentations
{
    using ralraRex.Kiz.Extensions.Markings;

    /// <summary>
    /// Строка документа и её КИЗ, как их отдаёт KizController.AddKiz.
    /// </summary>
    public class KizItemPair<T> where T : class, IKizEntity
    {
        public T Entity { get; set; }

        public KizItem Kiz { get; set; }
    }
}

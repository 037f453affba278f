namespace ralraRex.Kiz.Extensions.Markings
{
    /// <summary>
    /// Входящий документ, который заполняется из документа кеша.
    /// </summary>
    public interface IKizDocEx
    {
        /// <summary>Идентификатор документа в ГИС "Маркировка".</summary>
        System.Guid document_id { get; set; }

        void OfKizDocEx(KizDocEx document);

        /// <summary>Документ для кеша входящих документов.</summary>
        KizDocEx ToKizDocEx();
    }
}

namespace ralraRex.Kiz.Extensions.Markings
{
    /// <summary>
    /// Отбор входящих документов кеша для операции.
    /// </summary>
    public interface IDocExFilter
    {
        /// <summary>Документ не подходит и пропускается.</summary>
        bool TrySkip(KizDocEx docEx);
    }
}

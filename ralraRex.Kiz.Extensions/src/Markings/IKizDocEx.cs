namespace ralraRex.Kiz.Extensions.Markings
{
    /// <summary>
    /// Входящий документ, который заполняется из документа кеша.
    /// </summary>
    public interface IKizDocEx
    {
        void OfKizDocEx(KizDocEx document);
    }
}

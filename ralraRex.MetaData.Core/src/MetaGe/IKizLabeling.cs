namespace ralraRex.MetaData.Core.MetaGe
{
    /// <summary>
    /// Документ, который подписывает строки таблицы счётом кодов маркировки (например,
    /// «3 из 5») и отмечает строки, где счёт не сошёлся.
    /// </summary>
    public interface IKizLabeling
    {
        /// <summary>
        /// Подпись строки i; null - без подписи.
        /// </summary>
        string GetLabel(int i);

        /// <summary>
        /// false, если коды маркировки строки i не сходятся с её количеством.
        /// </summary>
        bool IsValid(int i);
    }
}

namespace ralraRex.Dictionary.Client.Constants
{
    /// <summary>
    /// Настройки поиска похожих слов.
    /// </summary>
    public class UCSysOptionSimilarWordsSearch : UCSysOptionStructuredValue
    {
        public UCSysOptionSimilarWordsSearch()
        {
            Name = "UCSysOptionSimilarWordsSearch";
        }
    }
}

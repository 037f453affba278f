namespace ralraRex.ARMSearch.Interfaces
{
    /// <summary>
    /// Мера сходства двух слов: 1 — совпадают, 0 — ничего общего.
    /// </summary>
    public interface IStringSimilarity
    {
        double GetSimilarity(string first, string second);
    }
}

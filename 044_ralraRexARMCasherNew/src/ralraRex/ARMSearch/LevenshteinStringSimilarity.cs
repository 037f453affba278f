/*
 * Measures similarity as one minus the Levenshtein distance divided by the longer length, after
 * upper-casing both strings. The result is 1 for equal strings and 0 for null input. Distance
 * fills the edit-distance table one row at a time.
 */
using System;
using ralraRex.ARMSearch.Interfaces;

namespace ralraRex.ARMSearch
{
    /// <summary>
    /// Сходство по расстоянию Левенштейна: 1 - правки / длина большего слова, без учёта регистра.
    /// "аспирин" и "аспирн" — 1 - 1/7 ≈ 0,86.
    /// </summary>
    public class LevenshteinStringSimilarity : IStringSimilarity
    {
        public double GetSimilarity(string first, string second)
        {
            // A null on either side gives 0 rather than an exception.
            if (first == null || second == null)
                return 0d;
            first = first.ToUpperInvariant();
            second = second.ToUpperInvariant();
            int maxLength = Math.Max(first.Length, second.Length);
            // Two empty strings are equal. Returning 1 here also avoids dividing by zero.
            if (maxLength == 0)
                return 1d;
            return 1d - (double)Distance(first, second) / maxLength;
        }

        private static int Distance(string first, string second)
        {
            // Only two rows are kept, so memory grows with the second string alone. Row 0 holds
            // the cost of building each prefix by insertions.
            var previous = new int[second.Length + 1];
            var current = new int[second.Length + 1];
            for (int j = 0; j <= second.Length; j++)
                previous[j] = j;
            for (int i = 1; i <= first.Length; i++)
            {
                current[0] = i;
                for (int j = 1; j <= second.Length; j++)
                {
                    int cost = first[i - 1] == second[j - 1] ? 0 : 1;
                    // This takes the cheapest of a deletion, an insertion, or a match or
                    // substitution. For example, "АСПИРН" against "АСПИРИН" ends at 1.
                    current[j] = Math.Min(Math.Min(previous[j] + 1, current[j - 1] + 1), previous[j - 1] + cost);
                }
                // After the swap, previous holds the row just finished. When first is empty,
                // previous is still row 0, and its last cell equals second.Length.
                var swap = previous;
                previous = current;
                current = swap;
            }
            return previous[second.Length];
        }
    }
}

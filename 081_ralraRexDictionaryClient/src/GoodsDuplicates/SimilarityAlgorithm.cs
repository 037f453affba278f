/*
 * Scores how alike two strings are on a 0–100 scale, with two public measures built on private
 * helpers. LevenshteinSimilarity turns edit distance into a share of the longer length.
 * JaroWinklerSimilarity counts characters matched within a window, discounts transpositions, and
 * boosts the result for a shared prefix of up to four characters. Null input scores 0 in both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ralraRex.Dictionary.Client.GoodsDuplicates
{
    public static class SimilarityAlgorithm
    {
        private static readonly decimal perfectMatchScore = 1;

        private static readonly decimal defaultMismatchScore = 0;

        private static readonly decimal percentCoeff = 100;

        /// <summary>
        /// Classic dynamic-programming table: cell [i, j] holds the fewest single-character
        /// inserts, deletes or substitutions that turn the first i chars of string1 into the first
        /// j of string2. Row 0 and column 0 are the costs against an empty string.
        /// </summary>
        private static decimal LevenshteinDistance(string string1, string string2)
        {
            var dimensions = new int[string1.Length + 1, string2.Length + 1];

            for (var i = 0; i <= string1.Length; i++)
            {
                dimensions[i, 0] = i;
            }

            for (var j = 0; j <= string2.Length; j++)
            {
                dimensions[0, j] = j;
            }

            for (var i = 1; i <= string1.Length; i++)
            {
                for (var j = 1; j <= string2.Length; j++)
                {
                    var cost = string1[i - 1] == string2[j - 1] ? 0 : 1;
                    // Takes the cheapest of deleting from string1, inserting into string2, or
                    // substituting (free when the characters match).
                    dimensions[i, j] = Math.Min(
                        Math.Min(dimensions[i - 1, j] + 1, dimensions[i, j - 1] + 1),
                        dimensions[i - 1, j - 1] + cost
                    );
                }
            }

            return dimensions[string1.Length, string2.Length];
        }

        public static decimal LevenshteinSimilarity(string string1, string string2)
        {
            if (string1 != null && string2 != null)
            {
                // Equal strings, including two empty ones, skip the division and score 100, so
                // MaxLength is never zero here. Example: "kitten" vs "sitting" has distance 3 and
                // max length 7, so (1 - 3/7) * 100 ≈ 57.14, left unrounded.
                return (string1 != string2 ? perfectMatchScore - (LevenshteinDistance(string1, string2) / MaxLength(string1, string2)) : perfectMatchScore) * percentCoeff;
            }

            return defaultMismatchScore;
        }

        private static decimal JaroDistance(string string1, string string2)
        {
            if (string1 != null && string2 != null)
            {
                // Characters count as matching only within this window. For two six-character
                // strings it is 6/2+1 = 4.
                var halfLength = Math.Min(string1.Length, string2.Length) / 2 + 1;
                var common1 = GetCommonCharacters(string1, string2, halfLength);
                var commonMatch = common1.Length;
                if (commonMatch == 0) return defaultMismatchScore;
                var common2 = GetCommonCharacters(string2, string1, halfLength);
                // Matching is run in both directions; if the two counts differ, the pair scores 0
                // instead of a Jaro value.
                if (commonMatch != common2.Length)
                {
                    return defaultMismatchScore;
                }
                var transpositions = 0;
                for (var i = 0; i < commonMatch; i++)
                {
                    if (common1[i] != common2[i])
                    {
                        transpositions++;
                    }
                }
                // Transpositions are the positions where the two ordered match lists disagree,
                // halved with integer division. For "MARTHA" vs "MARHTA" the lists differ at two
                // places, giving 1.
                transpositions /= 2;
                // Averages the matched share of each string and the share of matches in order: for
                // MARTHA/MARHTA, 6/18 + 6/18 + 5/18 = 17/18 ≈ 0.9444.
                return commonMatch / ((decimal)(3.0) * string1.Length) + commonMatch / ((decimal)(3.0) * string2.Length) +
                       (commonMatch - transpositions) / ((decimal)(3.0) * commonMatch);
            }

            return defaultMismatchScore;
        }

        public static decimal JaroWinklerSimilarity(string string1, string string2)
        {
            if (string1 != null && string2 != null)
            {
                var jaroDistance = JaroDistance(string1, string2);
                var prefixLength = GetPrefixLength(string1, string2);
                // Adds 0.1 per shared prefix character of the gap to 1. MARTHA/MARHTA share "MAR",
                // so 0.9444 + 3 * 0.1 * 0.0556 ≈ 0.9611, returned as 96.11.
                return Math.Round((jaroDistance + prefixLength * prefixAdustmentScale * (perfectMatchScore - jaroDistance)) * percentCoeff, 2);
            }

            return defaultMismatchScore;
        }

        private static int MaxLength(string string1, string string2)
        {
            return Math.Max(string1.Length, string2.Length);
        }

        private static readonly decimal prefixAdustmentScale = (decimal)0.1;

        /// <summary>
        /// Counts leading equal characters, capped at four and at the shorter length.
        /// </summary>
        private static int GetPrefixLength(string string1, string string2)
        {
            if (string1 != null && string2 != null)
            {
                var minLength = MinOf3(4, string1.Length, string2.Length);
                for (var i = 0; i < minLength; i++)
                {
                    if (string1[i] != string2[i])
                    {
                        return i;
                    }
                }
                return minLength;
            }

            return 4;
        }

        /// <summary>
        /// Collects, in string1 order, the characters of string1 that occur in string2 at an index
        /// from i - distanceSep up to but not including i + distanceSep.
        /// </summary>
        private static StringBuilder GetCommonCharacters(
            string string1,
            string string2,
            int distanceSep)
        {
            if (string1 != null && string2 != null)
            {
                var commonChars = new StringBuilder();
                var copy = new StringBuilder(string2);
                for (var i = 0; i < string1.Length; i++)
                {
                    var c = string1[i];
                    var foundIt = false;
                    for (var j = Math.Max(0, i - distanceSep);
                         !foundIt && j < Math.Min(i + distanceSep, string2.Length);
                         j++)
                    {
                        if (copy[j] != c) continue;
                        foundIt = true;
                        commonChars.Append(c);
                        // Marking the used slot stops one character of string2 from matching two
                        // characters of string1.
                        copy[j] = '#';
                    }
                }

                return commonChars;
            }

            return null;
        }

        private static int MinOf3(int num1, int num2, int num3)
        {
            return Math.Min(num1, Math.Min(num2, num3));
        }
    }
}

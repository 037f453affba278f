/*
 * Filters a sequence of items by the words of a filter string. The filter is split and
 * upper-cased. Each item gets the best score among the given properties. A property's score is the
 * lowest score over all filter words, and it is 0 if any word misses. Items scoring 0 are dropped,
 * and the rest are sorted by descending score. The sort is stable, so ties keep their source
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.ARMSearch.Interfaces;
using ralraRex.ARMSearch.Model;

namespace ralraRex.ARMSearch
{
    /// <summary>
    /// Поиск товаров кассы по словам фильтра. Объект подходит, если подходит хотя бы одно из полей;
    /// поле подходит, если каждое слово фильтра нашлось в нём (способ — SearchType поля). Найденное
    /// упорядочено по сходству (точные совпадения первыми), при равенстве — в исходном порядке.
    /// </summary>
    public class ArmSearcher<T>
    {
        /// <summary>
        /// These separators are used for both the filter and the field text, so "АСПИРИН 500,ТАБЛ"
        /// splits into three words.
        /// </summary>
        private static readonly char[] Separators = { ' ', '\t', '*', ',', ';' };

        private readonly IEnumerable<T> _items;
        private readonly IStringSimilarity _similarity;
        private readonly double _minSimilarity;

        public ArmSearcher(IEnumerable<T> items, IStringSimilarity similarity, double minSimilarity)
        {
            // A null source behaves as an empty one, so Filter returns an empty list.
            _items = items ?? Enumerable.Empty<T>();
            _similarity = similarity;
            _minSimilarity = minSimilarity;
        }

        /// <summary>
        /// An empty or whitespace filter returns all items unfiltered and in source order. The
        /// properties are materialised once and reused for every item. With no properties, Max over
        /// the nullable projection yields null, which becomes 0, so every item is dropped.
        /// </summary>
        public List<T> Filter(string filter, IEnumerable<ISearchProperty> properties)
        {
            var words = Split(filter);
            if (words.Length == 0)
                return _items.ToList();

            var propertyList = properties.ToList();
            return _items
                .Select(item => new { item, score = propertyList.Max(p => (double?)Score(words, p.GetText(item), p.SearchType)) ?? 0d })
                .Where(r => r.score > 0d)
                .OrderByDescending(r => r.score)
                .Select(r => r.item)
                .ToList();
        }

        /// <summary>
        /// Наименьшее по словам фильтра сходство (0 — поле не подходит).
        /// </summary>
        private double Score(string[] words, string text, SearchType searchType)
        {
            // A null or empty field never matches, even when the other words would.
            if (string.IsNullOrEmpty(text))
                return 0d;
            string upperText = text.ToUpperInvariant();
            var textWords = Split(upperText);
            // The score starts at 1 and can only fall. For example, word scores 1 and 0.86 give
            // 0.86, and any 0 stops the loop at once.
            double score = 1d;
            foreach (string word in words)
            {
                double wordScore = WordScore(word, upperText, textWords, searchType);
                if (wordScore <= 0d)
                    return 0d;
                score = Math.Min(score, wordScore);
            }
            return score;
        }

        private double WordScore(string word, string upperText, string[] textWords, SearchType searchType)
        {
            switch (searchType)
            {
                // Token needs a whole word equal to the filter word, so "АСП" does not match
                // "АСПИРИН".
                case SearchType.Token:
                    return textWords.Contains(word) ? 1d : 0d;
                case SearchType.Similarity:
                    // A substring hit counts as exact, so exact matches rank ahead of fuzzy ones.
                    if (upperText.Contains(word))
                        return 1d;
                    // Without a similarity measure, only substring hits count.
                    if (_similarity == null)
                        return 0d;
                    // Слово фильтра сравнивается с началом каждого слова поля той же длины:
                    // "АСПРИН" находит "АСПИРИН".
                    double best = textWords
                        .Select(w => Math.Max(_similarity.GetSimilarity(word, w),
                                              _similarity.GetSimilarity(word, w.Length > word.Length ? w.Substring(0, word.Length) : w)))
                        .DefaultIfEmpty(0d)
                        .Max();
                    // Best scores below the threshold count as a miss, which drops the whole
                    // field.
                    return best >= _minSimilarity ? best : 0d;
                // Any other SearchType uses a plain substring test.
                default:
                    return upperText.Contains(word) ? 1d : 0d;
            }
        }

        private static string[] Split(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
                return new string[0];
            // Upper-casing both sides makes every comparison here case-insensitive.
            return text.ToUpperInvariant().Split(Separators, StringSplitOptions.RemoveEmptyEntries);
        }
    }
}

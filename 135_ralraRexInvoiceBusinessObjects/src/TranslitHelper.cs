/*
 * Turns a word in uppercase Cyrillic into every Latin spelling allowed by a fixed letter table.
 * Letters with several spellings multiply the results.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ralraRex.Invoice.BusinessObjects
{
    public class TranslitHelper
    {
        /// <summary>
        /// Each rule replaces every occurrence of its letter in each candidate with each of its
        /// spellings. For example, "ЦАХ" yields four strings: TSAKH, TSAH, CAKH and CAH. A repeated
        /// letter always takes the same spelling at every position. Lowercase and non-Cyrillic
        /// characters pass through unchanged, and a null word throws when Contains is called.
        /// </summary>
        public static List<string> GetTranslit(string word)
        {
            var workArray = new List<string> { word };
            var wasReplaced = false;
            foreach (var pair in GetTranslitRules())
            {
                var key = pair.Key;
                var items = pair.Value;
                // The capacity is the largest size this step can reach, because each candidate
                // becomes at most one string per spelling.
                var tmp = new List<string>(workArray.Count * items.Length);
                foreach (var item in workArray)
                {
                    if (item.Contains(key))
                    {
                        wasReplaced = true;
                        foreach (var replace in items)
                        {
                            tmp.Add(item.Replace(key, replace));
                        }
                    }
                    else
                    {
                        tmp.Add(item);
                    }
                }
                workArray = tmp;
            }
            // A word with none of the table's letters gives an empty list rather than the word
            // itself.
            return wasReplaced ? workArray : new List<string>();
        }

        /// <summary>
        /// A new table is built on each call.
        /// </summary>
        private static Dictionary<string, string[]> GetTranslitRules()
        {
            return new Dictionary<string, string[]>
            {
                {"А", new [] {"A"}},
                {"Б", new [] {"B"}},
                {"В", new [] {"V"}},
                {"Г", new [] {"G"}},
                {"Д", new [] {"D"}},
                {"Е", new [] {"E"}},
                {"Ё", new [] {"E"}},
                {"Ж", new [] {"ZH"}},
                {"З", new [] {"Z"}},
                {"И", new [] {"I"}},
                {"Й", new [] {"J"}},
                {"К", new [] {"K"}},
                {"Л", new [] {"L"}},
                {"М", new [] {"M"}},
                {"Н", new [] {"N"}},
                {"О", new [] {"O"}},
                {"П", new [] {"P"}},
                {"Р", new [] {"R"}},
                {"С", new [] {"S"}},
                {"Т", new [] {"T"}},
                {"У", new [] {"U"}},
                {"Ф", new [] {"F"}},
                {"Х", new [] {"KH", "H"}},
                {"Ц", new [] {"TS", "C"}},
                {"Ч", new [] {"CH"}},
                {"Ш", new [] {"SH"}},
                {"Щ", new [] {"SHCH"}},
                {"Ъ", new [] {"\""}},
                {"Ы", new [] {"Y"}},
                {"Ь", new [] {"'"}},
                {"Э", new [] {"E"}},
                {"Ю", new [] {"YU"}},
                {"Я", new [] {"YA"}}
            };
        }
    }
}

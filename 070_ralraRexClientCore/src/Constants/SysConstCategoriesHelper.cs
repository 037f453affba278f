/*
 * Maps each SysConstCategoriesEnum member to a display name and sort order, held in a lazily
 * created singleton. The private constructor walks the enum and keys each member by its
 * upper-cased name. It fills two lookups: name to (display name, sort order), and sort order to
 * display name. Callers read these through the Instance property, and nothing changes them after
 * construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ralraRex.Client.Core.Constants
{
    public sealed class SysConstCategoriesHelper
    {
        /// <summary>
        /// Lazy&lt;T&gt; in its default mode is thread-safe, so the constructor runs once, on first
        /// access to Instance.
        /// </summary>
        private static readonly Lazy<SysConstCategoriesHelper> lazy = new Lazy<SysConstCategoriesHelper>(() => new SysConstCategoriesHelper());

        public static SysConstCategoriesHelper Instance => lazy.Value;

        /// <summary>
        /// Keys are upper-case member names, so "INVOICE" maps to the tuple with sort order 1.
        /// </summary>
        private Dictionary<string, Tuple<string, short>> categories = new Dictionary<string, Tuple<string, short>>();

        private Dictionary<short, string> categoryNameBySortOrder = new Dictionary<short, string>();

        private SysConstCategoriesHelper()
        {
            var values = Enum.GetValues(typeof(SysConstCategoriesEnum));
            foreach (SysConstCategoriesEnum value in values)
            {
                var key = value.ToString().ToUpper();
                if (!categories.ContainsKey(key))
                {
                    var tuple = GetCategoryName(value);
                    categories.Add(key, tuple);
                }
            }
            // Each category needs its own sort order, since Add throws on a repeated key.
            foreach (var c in categories.Values.Select(s => new KeyValuePair<short, string>(s.Item2, s.Item1)))
            {
                categoryNameBySortOrder.Add(c.Key, c.Value);
            }
        }

        public string GetCategoryNameBySortOrderName(short sortOrder)
        {
            // An unknown sort order throws KeyNotFoundException from the indexer.
            return categoryNameBySortOrder[sortOrder];
        }

        public Tuple<string, short> GetCategoryInfoByFieldName(string f)
        {
            Tuple<string, short> t = null;
            // Lookup is case-sensitive against upper-case keys, so "Invoice" yields null while
            // "INVOICE" finds the entry.
            categories.TryGetValue(f,out t);
            return t;
        }

        public Tuple<string,short> GetCategoryName(SysConstCategoriesEnum key)
        {
            switch (key)
            {
                case SysConstCategoriesEnum.Invoice:
                    return new Tuple<string, short>("Приход", 1);
                case SysConstCategoriesEnum.Inv_Out:
                    return new Tuple<string, short>("Расход", 2);
                case SysConstCategoriesEnum.Accounting:
                    return new Tuple<string, short>("Учет", 3);
                case SysConstCategoriesEnum.Change:
                    return new Tuple<string, short>("Обмен данными", 4);
                case SysConstCategoriesEnum.Module:
                    return new Tuple<string, short>("Модули", 5);
                case SysConstCategoriesEnum.Template:
                    return new Tuple<string, short>("Шаблоны", 6);
                case SysConstCategoriesEnum.SchedTasks:
                    return new Tuple<string, short>("Задачи по расписанию", 7);
                case SysConstCategoriesEnum.KKM:
                    return new Tuple<string, short>("ККМ", 8);
                // Members without a case of their own land here, with sort order 0.
                default:
                    return new Tuple<string, short>("Общие константы", 0);
            }
        }
    }
}

/*
 * Builds two lookup tables once from every SysMessageCategory member. One maps the upper-cased
 * member name to a pair of display name and numeric value, and the other maps the numeric value to
 * the display name. Because the singleton is created lazily, the tables are filled on first use of
 * Instance and are only read after that.
 */
using System;
using System.Collections.Generic;

namespace ralraRex.Client.Core.SysMessages
{
    /// <summary>
    /// Категории системных сообщений: имя для показа и порядок сортировки по коду категории
    /// (поле CATEGORY сообщения - имя члена SysMessageCategory в верхнем регистре).
    /// </summary>
    public sealed class SysMessageCategoriesHelper
    {
        /// <summary>
        /// Lazy in its default mode runs the constructor only once, even when several threads
        /// access it first at the same time.
        /// </summary>
        private static readonly Lazy<SysMessageCategoriesHelper> lazy = new Lazy<SysMessageCategoriesHelper>(() => new SysMessageCategoriesHelper());

        public static SysMessageCategoriesHelper Instance => lazy.Value;

        /// <summary>
        /// The key is the member name in upper case; the value holds the display name and the
        /// member's numeric value cast to short.
        /// </summary>
        private readonly Dictionary<string, Tuple<string, short>> categories = new Dictionary<string, Tuple<string, short>>();

        private readonly Dictionary<short, string> categoryNameByNumber = new Dictionary<short, string>();

        private SysMessageCategoriesHelper()
        {
            foreach (SysMessageCategory value in Enum.GetValues(typeof(SysMessageCategory)))
            {
                var info = new Tuple<string, short>(GetCategoryName(value), (short)value);
                // Indexer assignment is used instead of Add, so members that share an upper-cased
                // name or a value overwrite each other instead of throwing, and the last one wins.
                categories[value.ToString().ToUpper()] = info;
                categoryNameByNumber[info.Item2] = info.Item1;
            }
        }

        /// <summary>Имя и порядок категории по её коду; null, если такой категории нет.</summary>
        public Tuple<string, short> GetCategoryInfoByFieldName(string fieldName)
        {
            Tuple<string, short> info = null;
            if (fieldName != null)
                categories.TryGetValue(fieldName.ToUpper(), out info);
            return info;
        }

        /// <summary>Имя категории по её порядку; пустая строка для неизвестного порядка.</summary>
        public string GetCategoryNameByNumber(short number)
        {
            string name;
            return categoryNameByNumber.TryGetValue(number, out name) ? name : string.Empty;
        }

        private static string GetCategoryName(SysMessageCategory category)
        {
            switch (category)
            {
                case SysMessageCategory.CONTRACT:
                    return "Контракт";
                case SysMessageCategory.GOS_CONTRACT:
                    return "Госконтракт";
                case SysMessageCategory.REQUEST:
                    return "Заявка";
                case SysMessageCategory.DATA_CONTROL:
                    return "Контроль данных";
                case SysMessageCategory.INVOICE:
                    return "Накладные";
                case SysMessageCategory.DIGITAL_INVOICE:
                    return "Электронные накладные";
                case SysMessageCategory.ARM_KKM:
                    return "Арм Ккм";
                case SysMessageCategory.ARM_PINPAD:
                    return "Арм Pinpad";
                // Members without a case of their own here are shown as the general category.
                default:
                    return "Общий";
            }
        }
    }
}

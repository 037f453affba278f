using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;

namespace ralraRex.Kiz.Presentations.BasePresentations
{
    /// <summary>
    /// КИЗ из отсканированного кода (текст клавиатурного сканера или байты сканера COM-порта).
    /// </summary>
    public static class KizController
    {
        /// <summary>
        /// КИЗ товара или короба из текста; null - пустая строка, строка до трех символов или не код.
        /// </summary>
        public static KizItem GetItemGtinString(string s)
        {
            if (string.IsNullOrWhiteSpace(s))
                return null;

            s = s.Trim();
            if (s.Length <= 3)
                return null;

            var result = new KizItem { KIZ = GTINUtilsEx.KizCorrect(Kz.UI, s), QUANTITY = 1 };
            return string.IsNullOrWhiteSpace(result.GTIN_SGTIN_SSCC) ? null : result;
        }

        /// <summary>
        /// КИЗ из байтов сканера; null - байтов нет или они не код.
        /// </summary>
        public static KizItem GetItemGtinBytes(byte[] bytes)
        {
            if (bytes == null || bytes.Length == 0)
                return null;

            var result = new KizItem { KIZ_BYTES = bytes, QUANTITY = 1 };
            return string.IsNullOrWhiteSpace(result.GTIN_SGTIN_SSCC) ? null : result;
        }

        /// <summary>
        /// Почему КИЗ нельзя добавить к строкам документа: он уже есть у одной из строк или (если
        /// ignoreNotReady не задан) не готов к продаже; пустая строка - добавить можно.
        /// </summary>
        public static string GetKizErrorMessageOnAttach<T>(System.Collections.Generic.IEnumerable<T> items, KizItem kiz, bool ignoreNotReady)
            where T : IKizEntity
        {
            if (kiz == null)
                return string.Empty;
            if (items != null && System.Linq.Enumerable.Any(items, i => System.Linq.Enumerable.Any(i.Kiz, x =>
                (kiz.ID_KIZ_GLOBAL != System.Guid.Empty && x.ID_KIZ_GLOBAL == kiz.ID_KIZ_GLOBAL)
                || (!string.IsNullOrEmpty(kiz.GTIN_SGTIN) && x.GTIN_SGTIN == kiz.GTIN_SGTIN))))
                return string.Format("КИЗ {0} уже добавлен в документ", kiz.GTIN_SGTIN);
            if (!ignoreNotReady && !kiz.IS_READY)
                return string.Format("КИЗ {0} не готов к продаже", kiz.GTIN_SGTIN);
            return string.Empty;
        }

        /// <summary>
        /// КИЗ одной упаковки (или её доли) позиции: партия, строка документа и доля упаковки
        /// позиции; код - тот, что уже стоит у позиции, если он у неё один.
        /// </summary>
        public static KizItem CreateKiz(IKizEntity entity)
        {
            KizItem source = entity.Kiz.Count == 1 ? entity.Kiz[0] : null;
            KizItem result = source != null ? new KizItem(source) : new KizItem();
            result.ID_LOT_GLOBAL = entity.ID_LOT_GLOBAL;
            result.ID_DOCUMENT_ITEM = entity.ID_DOCUMENT_ITEM;
            result.NUMERATOR = entity.KIZ_NUMERATOR > 0 ? entity.KIZ_NUMERATOR : 1;
            result.DENOMINATOR = entity.KIZ_DENOMINATOR > 0 ? entity.KIZ_DENOMINATOR : 1;
            result.QUANTITY = (decimal)result.NUMERATOR / result.DENOMINATOR;
            return result;
        }
    }
}

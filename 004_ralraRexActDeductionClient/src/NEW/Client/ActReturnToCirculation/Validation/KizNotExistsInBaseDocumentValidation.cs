/*
 * Implements IKizItemValidation for one captured return item. It reports when the item's marking
 * codes include one missing from its KizBase list. The item is stored at construction and read
 * again on each call, so later edits to its lists are seen.
 */
using ralraRex.ActDeduction.Client.NEW.BusinessObject;
using ralraRex.Kiz.Extensions.Markings;
using System.Linq;

namespace ralraRex.ActDeduction.Client.NEW.Client.ActReturnToCirculation.Validation
{
    public class KizNotExistsInBaseDocumentValidation : IKizItemValidation
    {
        private readonly ACT_RETURN_TO_CIRCULATION_ITEM _item;

        public KizNotExistsInBaseDocumentValidation(ACT_RETURN_TO_CIRCULATION_ITEM item)
        {
            _item = item;
        }

        public KizItemValidation Validate(KizItem kizItem)
        {
            return KizItemValidation.Error(string.Empty);
        }

        /// <summary>
        /// Only the GTIN property is checked. Any other property name yields null rather than a
        /// result object.
        /// </summary>
        public KizItemValidation Validate(KizItem kizItem, string propertyName)
        {
            if (propertyName != "GTIN")
            {
                return null;
            }

            // The result is built with Error even when GetError returns an empty string because
            // nothing is missing.
            return KizItemValidation.Error(GetError(kizItem));
        }

        private string GetError(KizItem kizItem)
        {
            // ToDictionary throws if two KizBase entries share a GTIN_SGTIN_SSCC value, so base
            // codes must be unique.
            var bases = _item.KizBase.ToDictionary(x => x.GTIN_SGTIN_SSCC);

            // The whole item is checked: any single Kiz entry missing from the base produces the
            // text. Unmarked items always get an empty string.
            if (_item.IS_KIZ && _item.Kiz.Any(x => !bases.ContainsKey(x.GTIN_SGTIN_SSCC)))
            {
                return "КИЗ отсутствует в документе-основании";
            }

            return string.Empty;
        }
    }
}

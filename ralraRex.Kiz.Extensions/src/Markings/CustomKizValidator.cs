using ralraRex.Kiz.Extensions.Parsers;

namespace ralraRex.Kiz.Extensions.Markings
{
    /// <summary>
    /// Проверка отсканированного КИЗ: код разобран как код единицы товара (GTIN и серийный номер).
    /// </summary>
    public class CustomKizValidator
    {
        readonly KizItem _kizItem;

        public CustomKizValidator(KizItem kizItem)
        {
            _kizItem = kizItem;
        }

        public bool IsValid()
        {
            if (_kizItem == null || string.IsNullOrWhiteSpace(_kizItem.KIZ))
                return false;

            var parsed = KizParser.Parse(_kizItem.KIZ);
            return parsed != null && parsed.GtinSgtin != null && parsed.GtinSgtin == _kizItem.GTIN_SGTIN;
        }
    }
}

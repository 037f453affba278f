namespace ralraRex.KKMWrapper
{
    /// <summary>
    /// Код маркировки, передаваемый в ККМ для проверки и продажи.
    /// </summary>
    public class KIZ_MARK
    {
        private const char GroupSeparator = '\u001D';

        /// <summary>Код маркировки, как он отсканирован.</summary>
        public string Kiz { get; set; }

        /// <summary>Числитель продаваемой доли упаковки.</summary>
        public int Nominator { get; set; }

        /// <summary>Знаменатель продаваемой доли упаковки.</summary>
        public int Denominator { get; set; }

        public decimal Quantity { get; set; }

        public KMProcessType ProcessType { get; set; }

        /// <summary>
        /// Продаётся часть упаковки.
        /// </summary>
        public bool DisassembledItem()
        {
            return Denominator > 0 && Nominator > 0 && Nominator < Denominator;
        }

        /// <summary>
        /// Планируемый статус товара по операции и доле упаковки.
        /// </summary>
        public KMStatus GetKMStatus()
        {
            switch (ProcessType)
            {
                case KMProcessType.Sale:
                    return DisassembledItem() ? KMStatus.MeasuredSold : KMStatus.PieceSold;
                case KMProcessType.Return:
                    return DisassembledItem() ? KMStatus.MeasuredReturned : KMStatus.PieceReturned;
                default:
                    return KMStatus.NotChanged;
            }
        }

        /// <summary>
        /// Ключ кода маркировки: отсканированная строка до первого разделителя групп (GS), без
        /// пробелов по краям.
        /// </summary>
        public static string GetKiz(string barcode)
        {
            if (string.IsNullOrEmpty(barcode))
                return barcode;
            int separator = barcode.IndexOf(GroupSeparator);
            return (separator >= 0 ? barcode.Substring(0, separator) : barcode).Trim();
        }
    }
}

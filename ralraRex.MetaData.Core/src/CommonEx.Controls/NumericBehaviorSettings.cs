using System;

namespace ralraRex.CommonEx.Controls
{
    /// <summary>
    /// Правила ввода числа: разделитель дробной части (и другие знаки, которые вводятся вместо
    /// него), число знаков после запятой, можно ли вводить отрицательные, наибольшее значение по
    /// модулю и можно ли оставить поле пустым. Их читают поле ввода числа (ralraRexNumericBox) и
    /// числовая ячейка таблицы. Лежит в сборке ralraRex.MetaData.Core, потому что её берёт и
    /// ячейка таблицы клиента (ralraRex.MetaData.MetaGe.DataGridViewNumericCell2).
    /// </summary>
    [Serializable]
    public class NumericBehaviorSettings
    {
        public NumericBehaviorSettings()
            : this(',', 2, ".", true, uint.MaxValue, false)
        {
        }

        public NumericBehaviorSettings(char decimalSeparator, byte decimalPlaces, string alternativeSeparators,
            bool allowNegative, uint maxValue, bool nullable)
        {
            DecimalSeparator = decimalSeparator;
            DecimalPlaces = decimalPlaces;
            AlternativeSeparators = alternativeSeparators ?? string.Empty;
            AllowNegative = allowNegative;
            MaxValue = maxValue;
            Nullable = nullable;
        }

        /// <summary>
        /// Целые штуки: без дробной части, не меньше нуля.
        /// </summary>
        public static NumericBehaviorSettings N0
        {
            get { return new NumericBehaviorSettings(',', 0, ".", false, uint.MaxValue, false); }
        }

        /// <summary>
        /// Весовой товар: три знака после запятой, не меньше нуля.
        /// </summary>
        public static NumericBehaviorSettings Weight
        {
            get { return new NumericBehaviorSettings(',', 3, ".", false, uint.MaxValue, false); }
        }

        public char DecimalSeparator { get; set; }

        public byte DecimalPlaces { get; set; }

        /// <summary>
        /// Знаки, которые при вводе означают разделитель дробной части.
        /// </summary>
        public string AlternativeSeparators { get; set; }

        /// <summary>
        /// Разделитель групп разрядов при показе числа; '\0' - без разделителя.
        /// </summary>
        public char ThousandSeparator { get; set; }

        public bool AllowNegative { get; set; }

        /// <summary>
        /// Наибольшее значение по модулю.
        /// </summary>
        public uint MaxValue { get; set; }

        /// <summary>
        /// Поле можно оставить пустым (значение тогда 0).
        /// </summary>
        public bool Nullable { get; set; }

        public NumericBehaviorSettings Clone()
        {
            return (NumericBehaviorSettings)MemberwiseClone();
        }
    }
}

namespace ralraRex.CommonEx.Controls
{
    /// <summary>
    /// Как поле ввода числа (ralraRexNumericBox) принимает набираемые цифры. Формы называют
    /// способы по-разному; каждое имя означает один из двух способов.
    /// </summary>
    public enum TypingMode
    {
        /// <summary>Число набирается как текст: цифры встают туда, где курсор.</summary>
        Normal = 0,
        Simple = Normal,
        Common = Normal,
        General = Normal,
        None = Normal,
        Numeric = Normal,
        Numbers = Normal,
        Digits = Normal,
        Integer = Normal,
        IntegerNumbers = Normal,
        Unsigned = Normal,
        Decimal = Normal,
        Decimals = Normal,
        Comma = Normal,
        Scale = Normal,
        AlwaysEnabled = Normal,
        ManualSet = Normal,
        Modified = Normal,
        Delete = Normal,

        /// <summary>
        /// Как на калькуляторе кассы: каждая цифра дописывается справа, запятая ставится сама
        /// по числу знаков после запятой (1, 2, 3 при двух знаках дают 1,23).
        /// </summary>
        AutoDecimalInsert = 1,
        DigitByDigit = AutoDecimalInsert
    }
}

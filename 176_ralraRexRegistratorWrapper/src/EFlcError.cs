/*
 * Lists the reasons a marking code can fail the format and logic check, each with a Russian
 * Description text; values run from 0 for None to 6 for InvalidSolidPartValue.
 */
using System.ComponentModel;

namespace ralraRex.RegistratorWrapper
{
    public enum EFlcError
    {
        [Description("Нет ошибок")]
        None,
        [Description("Не допустимое значение идентификатора применения (GS AI) в КМ")]
        InvalidValueGSAI,
        [Description("Не допустимые символы КМ")]
        InvalidSymbols,
        [Description("Не допустимое количество символов в составе идентификатора применения (GS AI);")]
        InvalidCountSymbolsGSAI,
        /// <summary>
        /// The Description text, not the member name, states this condition: the commodity code
        /// value does not belong to pharmaceutical products.
        /// </summary>
        [Description("Значение ТН ВЭД не относится к фармацевтической продукции")]
        MBUseExpired,
        [Description("Недопустимая последовательность групп в КМ")]
        InvalidGroupSequence,
        [Description("Недопустимое значение доли от вторичной упаковки")]
        InvalidSolidPartValue
    }
}

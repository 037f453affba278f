using System.ComponentModel;

namespace ralraRex.KKMWrapper
{
    /// <summary>
    /// Налоговые группы ККМ: значение — номер строки таблицы налоговых ставок. Синонимы несут ту
    /// же подпись, так что GetAttributeDescription даёт её под любым именем.
    /// </summary>
    public enum KKMVATRate
    {
        [Description("НДС 18%")]
        VAT_18 = 1,
        [Description("НДС 18%")]
        EIGHTEEN = VAT_18,

        [Description("НДС 10%")]
        VAT_10 = 2,
        [Description("НДС 10%")]
        TEN = VAT_10,

        [Description("НДС 0%")]
        VAT_0 = 3,
        [Description("НДС 0%")]
        ZERO = VAT_0
    }
}

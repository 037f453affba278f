using System.ComponentModel;

namespace ralraRex.KKMWrapper
{
    /// <summary>
    /// Налоговые группы ККМ: значение — номер строки таблицы налоговых ставок.
    /// </summary>
    public enum KKMVATRate
    {
        [Description("НДС 18%")]
        VAT_18 = 1,

        [Description("НДС 10%")]
        VAT_10 = 2,

        [Description("НДС 0%")]
        VAT_0 = 3
    }
}

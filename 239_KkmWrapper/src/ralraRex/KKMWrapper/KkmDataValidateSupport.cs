using System;

namespace ralraRex.KKMWrapper
{
    /// <summary>
    /// Какие суммы ККМ программа сверяет со своими: изменение суммы в ККМ после печати чека и
    /// сумму за смену. Драйверы называют свою поддержку по-своему; эти имена даны синонимами с тем
    /// же значением: драйвер, который читает из ККМ суммы за смену, сверяет всё (Full), драйвер без
    /// такого чтения (сумма всегда 0) — ничего (None).
    /// </summary>
    [Flags]
    public enum KkmDataValidateSupport
    {
        /// <summary>Сверка не поддерживается.</summary>
        None = 0,
        NotSupported = None,
        HoneyWell = None,

        /// <summary>Сверка изменения суммы в ККМ после печати чека.</summary>
        OnlyDocNumber = 1,
        DriverSupported = OnlyDocNumber,

        /// <summary>Сверка суммы за смену.</summary>
        CashSessionSumSupport = 2,
        OperatorSupported = CashSessionSumSupport,

        /// <summary>Обе сверки.</summary>
        Full = OnlyDocNumber | CashSessionSumSupport,
        ValidateAllSupport = Full,
        All = Full,
        AfterDisassembledItemRegistration = Full,
        Items = Full,
        ProceedAndValidateDataInKkm = Full,
        AsFfdTag = Full,
        SingleString = Full,
        CharOneNumber = Full,
        WithInfoFromKkm = Full,
        OnlyDate = Full,
        FNandFP = Full,
        ForbiddenCyrillics = Full,
        PAY_FN = Full,

        /// <summary>Номер ККМ и дата (сумм не сверяет).</summary>
        KkmNumberAndDate = 4
    }
}

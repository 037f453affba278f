namespace ralraRex.KKMWrapper
{
    /// <summary>
    /// Какие данные ККМ программа может сверять после печати: номер документа и сумму в кассе.
    /// </summary>
    public enum KkmDataValidateSupport
    {
        /// <summary>Сверка не поддерживается.</summary>
        None = 0,

        /// <summary>Только номер документа.</summary>
        OnlyDocNumber = 1,

        /// <summary>Номер документа и сумма наличных в кассе.</summary>
        Full = 2,

        /// <summary>Номер ККМ и дата.</summary>
        KkmNumberAndDate = 3
    }
}

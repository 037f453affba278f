namespace ralraRex.Client.Core.TCD
{
    /// <summary>
    /// Error kinds found when checking scanner-import data; the order fixes the numeric values, so
    /// new members belong at the end.
    /// </summary>
    public enum ECheckImportErrorType
    {
        /// <summary>
        /// Внутренний штрих
        /// </summary>
        INTERNAL_BARCODE,

        /// <summary>
        /// Не существует товара
        /// </summary>
        NOT_EXISTS_GOODS,

        /// <summary>
        /// Дублирование товара
        /// </summary>
        DUBLICATE_GOODS,
        /// <summary>
        /// Дублирование товара. Не существует партий для карточки
        /// </summary>
        DUBLICATE_GOODS_NOT_EXISTS_LOTS_FOR_STORE,

        /// <summary>
        /// Не существует партий для карточки
        /// </summary>
        NOT_EXISTS_LOTS_FOR_STORE,
        
        /// <summary>
        /// Не существует GTIN квитанции
        /// </summary>
        NOT_EXISTS_GTIN_SGTIN,

        /// <summary>
        /// Оприходованно
        /// </summary>
        NOT_EXISTS_GTIN_SGTIN_FOR_STORE
    }
}

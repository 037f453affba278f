using System;

namespace ralraRex.UnifiedReferenceBook.Forms
{
    /// <summary>
    /// Режим действий форм производящих обмен
    /// </summary>
    [Flags]
    public enum ExchangeMode
    {
        /// <summary>
        /// Ни отправки, ни загрузки
        /// </summary>
        None = 0,
        /// <summary>
        /// Отправка в ЕС
        /// </summary>
        Export = 0x2,
        /// <summary>
        /// Загрузка из ЕС
        /// </summary>
        Import = 0x4,
    }

    /// <summary>
    /// Chosen follow-up after an exchange completes.
    /// </summary>
    public enum ActionAfterExchangeMode
    {
        /// <summary>
        /// Zero value, so an unset mode performs no collapsing.
        /// </summary>
        None,
        /// <summary>
        /// Автоматическое сворачивание после обмена
        /// </summary>
        AutoCollapse,
        /// <summary>
        /// Форма сворачивания с применением фильтров
        /// </summary>
        ManualCollapse,
    }
}

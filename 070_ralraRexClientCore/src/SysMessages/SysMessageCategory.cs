namespace ralraRex.Client.Core.SysMessages
{
    /// <summary>
    /// Категория сообщений
    /// </summary>
    public enum SysMessageCategory
    {
        /// <summary>
        /// Общий
        /// </summary>
        GENERAL,

        /// <summary>
        /// Контракт
        /// </summary>
        CONTRACT,

        /// <summary>
        /// Госконтракт
        /// </summary>
        GOS_CONTRACT,

        /// <summary>
        /// Заявка
        /// </summary>
        REQUEST,

        /// <summary>
        /// Контроль данных
        /// </summary>
        DATA_CONTROL,

        /// <summary>
        /// Накладные
        /// </summary>
        INVOICE,

        /// <summary>
        /// Электронные накладные
        /// </summary>
        DIGITAL_INVOICE,

        /// <summary>
        /// Арм Ккм
        /// </summary>
        ARM_KKM,

        /// <summary>
        /// Арм Pinpad
        /// </summary>
        ARM_PINPAD
    }
}

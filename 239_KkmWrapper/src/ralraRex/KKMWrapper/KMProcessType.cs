namespace ralraRex.KKMWrapper
{
    /// <summary>
    /// Операция, для которой проверяется код маркировки.
    /// </summary>
    public enum KMProcessType
    {
        /// <summary>Проверка без изменения статуса.</summary>
        Undefined = 0,

        /// <summary>Продажа.</summary>
        Sale = 1,

        /// <summary>Возврат.</summary>
        Return = 2,

        // Синоним: проверка кода без изменения статуса.
        KMProcessTypeCheck = Undefined
    }
}

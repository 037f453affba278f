namespace ralraRex.ARMCasher.ShtrihDriverUnified
{
    /// <summary>
    /// Режимы ККМ, которые обрабатывает драйвер (номера режимов KKMState.Regimes).
    /// </summary>
    public enum KKMRegimeNumbers : byte
    {
        /// <summary>Закрытая смена.</summary>
        ClosedSession = 4,

        /// <summary>Блокировка по неправильному паролю налогового инспектора.</summary>
        DataBlock = 5,

        /// <summary>Открытый документ: печать прервана, документ не закрыт.</summary>
        PrintDataInReceiptRecovery = 8
    }
}

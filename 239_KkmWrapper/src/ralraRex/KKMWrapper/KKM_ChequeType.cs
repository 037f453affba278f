namespace ralraRex.KKMWrapper
{
    /// <summary>
    /// Вид документа, печатаемого на ККМ.
    /// </summary>
    public enum KKM_ChequeType
    {
        /// <summary>Продажа (приход).</summary>
        Sale = 0,

        /// <summary>Возврат продажи.</summary>
        Return = 1,

        /// <summary>Внесение наличных.</summary>
        CashIncome = 2,

        /// <summary>Изъятие наличных.</summary>
        CashOutcome = 3
    }
}

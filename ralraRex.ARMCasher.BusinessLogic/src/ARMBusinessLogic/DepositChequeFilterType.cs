namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// По чему отбираются отложенные чеки.
    /// </summary>
    public enum DepositChequeFilterType
    {
        /// <summary>По номеру чека.</summary>
        ChequeNumberFilter,

        /// <summary>По покупателю.</summary>
        CustomerFilter,

        /// <summary>По коду товара.</summary>
        ArticleFilter,

        /// <summary>По штрихкоду временного чека.</summary>
        CtmpBarcodeFilter
    }
}

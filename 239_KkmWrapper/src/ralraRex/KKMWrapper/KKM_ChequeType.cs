namespace ralraRex.KKMWrapper
{
    /// <summary>
    /// Вид документа, печатаемого на ККМ. Драйверы называют одни и те же виды по-своему: эти имена
    /// даны здесь как синонимы с тем же значением (по тому, какую команду устройства каждый драйвер
    /// посылает для вида документа).
    /// </summary>
    public enum KKM_ChequeType
    {
        /// <summary>Продажа (приход).</summary>
        Sale = 0,
        SALE = Sale,
        SALES = Sale,
        Sales = Sale,
        Sell = Sale,
        SELL_RECEIPT = Sale,
        SaleCheque = Sale,
        Standart = Sale,
        Check = Sale,
        CHEQUE = Sale,
        KKM_ChequeTypeBuy = Sale,

        /// <summary>Возврат продажи.</summary>
        Return = 1,
        RETURN = Return,
        RETURNS = Return,
        Returns = Return,
        ReturnSale = Return,
        ReturnCheque = Return,
        RETURN_CHEQUE = Return,
        RETURN_RECEIPT = Return,
        SalesReturn = Return,
        Refund = Return,
        Back = Return,
        ANNULATE = Return,

        /// <summary>Внесение наличных.</summary>
        CashIncome = 2,
        CASH_IN = CashIncome,
        CASH_INCOME = CashIncome,
        INCOME = CashIncome,
        IN = CashIncome,
        CashIn = CashIncome,
        CashInput = CashIncome,
        MoneyDeposit = CashIncome,
        Injection = CashIncome,
        UnconditionalCashIn = CashIncome,
        KKM_ChequeTypeCashIn = CashIncome,

        /// <summary>Изъятие наличных.</summary>
        CashOutcome = 3,
        CASH_OUT = CashOutcome,
        CASH_OUTCOME = CashOutcome,
        OUTCOME = CashOutcome,
        OUT = CashOutcome,
        CashOut = CashOutcome,
        CashOutput = CashOutcome,
        MoneyOut = CashOutcome,
        Extraction = CashOutcome,
        UnconditionalCashOut = CashOutcome,
        KKM_ChequeTypeCashOut = CashOutcome
    }
}

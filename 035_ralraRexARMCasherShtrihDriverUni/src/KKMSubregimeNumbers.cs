namespace ralraRex.ARMCasher.ShtrihDriverUnified
{
    /// <summary>
    /// Подрежимы ККМ, которые обрабатывает драйвер (номера подрежимов KKMState.SubRegimes).
    /// </summary>
    public enum KKMSubregimeNumbers : byte
    {
        /// <summary>Бумага есть, ККМ не в фазе печати.</summary>
        PrinterIsReady = 0,

        /// <summary>Пассивное отсутствие бумаги.</summary>
        PaperIsOver1 = 1,

        /// <summary>Активное отсутствие бумаги.</summary>
        PaperIsOver2 = 2,

        /// <summary>ККМ ждёт команду продолжения печати.</summary>
        CashCoverIsOpen = 3,

        /// <summary>Фаза печати полных фискальных отчётов.</summary>
        ReceiptIsNotClosed1 = 4,

        /// <summary>Фаза печати операции.</summary>
        ReceiptIsNotClosed2 = 5
    }
}

namespace ralraRex.KKMWrapper
{
    /// <summary>
    /// Планируемый статус товара с кодом маркировки (тег 2003 ФФД).
    /// </summary>
    public enum KMStatus
    {
        /// <summary>Не определён.</summary>
        NotSet = 0,

        /// <summary>Штучный товар реализован.</summary>
        PieceSold = 1,

        /// <summary>Мерный товар (часть упаковки) в стадии реализации.</summary>
        MeasuredSold = 2,

        /// <summary>Штучный товар возвращён.</summary>
        PieceReturned = 3,

        /// <summary>Часть товара возвращена.</summary>
        MeasuredReturned = 4,

        /// <summary>Статус товара не изменился.</summary>
        NotChanged = 255
    }
}

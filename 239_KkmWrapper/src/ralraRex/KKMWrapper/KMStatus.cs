namespace ralraRex.KKMWrapper
{
    /// <summary>
    /// Планируемый статус товара с кодом маркировки (тег 2003 ФФД). Синонимы — имена, под
    /// которыми драйверы проверяют группы статусов: штучный товар (1, 3) или мерный (2, 4).
    /// </summary>
    public enum KMStatus
    {
        /// <summary>Не определён.</summary>
        NotSet = 0,
        UNKNOWN = NotSet,
        KM_INVALID_VALUE = NotSet,

        /// <summary>Штучный товар реализован.</summary>
        PieceSold = 1,
        Shipped = PieceSold,
        PIECE = PieceSold,
        KM_BLANK = PieceSold,

        /// <summary>Мерный товар (часть упаковки) в стадии реализации.</summary>
        MeasuredSold = 2,
        Sold = MeasuredSold,
        PART = MeasuredSold,
        KM_SOLD = MeasuredSold,

        /// <summary>Штучный товар возвращён.</summary>
        PieceReturned = 3,
        SoldNotOffline = PieceReturned,
        SOLD_PIECE = PieceReturned,
        KM_WARRANTY = PieceReturned,

        /// <summary>Часть товара возвращена.</summary>
        MeasuredReturned = 4,
        ShippedNotSold = MeasuredReturned,
        SOLD_PART = MeasuredReturned,
        KM_RECEIVED = MeasuredReturned,

        /// <summary>Статус товара не изменился.</summary>
        NotChanged = 255
    }
}

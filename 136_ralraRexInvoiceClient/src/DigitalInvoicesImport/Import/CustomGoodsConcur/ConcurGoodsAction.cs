namespace ralraRex.Invoice.Client.DigitalInvoicesImport.Import.CustomGoodsConcur
{
    /// <summary>
    /// Что пересопоставить после правки синонимов или исключений (ConcurGoodsActionForm).
    /// </summary>
    public enum ConcurGoodsAction
    {
        /// <summary>Ничего не пересопоставлять.</summary>
        None,
        /// <summary>Пересопоставить все строки.</summary>
        All,
        /// <summary>Сопоставить только несопоставленные строки.</summary>
        ConcurEmpty
    }
}

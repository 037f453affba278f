namespace ralraRex.InternalBarcoding
{
    /// <summary>
    /// Товар для печати этикеток и ценников шаблоном: поля шаблона ({ИМЯ}) берутся из свойств с
    /// тем же именем. Признак печати отбирает строки, число ценников печатается полем PR_COUNT.
    /// </summary>
    public class BARCODE_GOODS
    {
        public string GOODS_NAME { get; set; }

        /// <summary>
        /// Печатать ли товар (неотмеченные строки пропускаются).
        /// </summary>
        public bool IS_PRINT { get; set; }

        /// <summary>
        /// Число ценников товара.
        /// </summary>
        public int PR_COUNT { get; set; }
    }
}

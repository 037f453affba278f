namespace ralraRex.KKMWrapper
{
    /// <summary>
    /// Поставщик позиции (для комиссионного товара): ИНН, наименование, телефон.
    /// </summary>
    public class KkmSupplierInfo
    {
        public string INN { get; set; }

        public string Name { get; set; }

        public string Phone { get; set; }

        /// <summary>Поставщик — комитент.</summary>
        public bool IsComittent { get; set; }
    }
}

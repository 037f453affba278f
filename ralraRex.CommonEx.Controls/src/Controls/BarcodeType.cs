namespace ralraRex.CommonEx.Controls
{
    /// <summary>
    /// Какой штрихкод ждёт поле сканера (ralraRexBarcodeTextBox) и как его проверять. Формы
    /// называют виды по-разному; каждое имя означает один из видов.
    /// </summary>
    public enum BarcodeType
    {
        /// <summary>Любой непустой текст.</summary>
        Any = 0,
        All = Any,
        None = Any,
        Text = Any,
        Search = Any,
        Standard = Any,
        Goods = Any,
        ScanSK = Any,
        BarcodeHardware = Any,

        /// <summary>EAN-13: 13 цифр с верной контрольной цифрой.</summary>
        EAN13 = 1,
        Ean13 = EAN13,
        ean13 = EAN13,
        Barcode13 = EAN13,

        /// <summary>Код товара EAN-8, UPC-A (12 цифр) или EAN-13 с верной контрольной цифрой.</summary>
        EAN = 2,
        HumanReadable = EAN,

        /// <summary>Code 128: печатные знаки ASCII.</summary>
        Code128 = 3,
        Area_EAN128 = Code128,

        /// <summary>Код маркировки DataMatrix: 01, GTIN из 14 цифр, 21 и серийный номер.</summary>
        DataMatrix = 4
    }
}

namespace ralraRex.ARMUtils
{
    /// <summary>
    /// Чем является строка поиска кассира (см. StringTypeDetector). Синонимы (BarCode, Numeric,
    /// EmptyString, NameString, Text, SGTIN) — те же значения под другими именами.
    /// </summary>
    public enum StringType
    {
        /// <summary>Пустая строка.</summary>
        Empty = 0,
        EmptyString = Empty,

        /// <summary>Штрихкод производителя (EAN-8/UPC/EAN-13/ITF-14: 8, 12, 13 или 14 цифр).</summary>
        Barcode = 1,
        BarCode = Barcode,
        Numeric = Barcode,

        /// <summary>Короткое число (до 7 цифр): код товара, номер карты и т.п.</summary>
        Number = 2,

        /// <summary>Цена: цифры с десятичным разделителем ("12.50", "99,9").</summary>
        Price = 3,

        /// <summary>Наименование (текст).</summary>
        Name = 4,
        NameString = Name,
        Text = Name,

        /// <summary>Международное непатентованное наименование ("@" перед текстом).</summary>
        InnString = 5,

        /// <summary>Все записи ("*").</summary>
        All = 6,

        /// <summary>Номер телефона (+7XXXXXXXXXX, 8XXXXXXXXXX).</summary>
        Phone = 7,

        /// <summary>Поиск по маске телефона ("+7(").</summary>
        PhoneSearch = 8,

        /// <summary>Номер дисконтной карты (по маске карт AppConfigurator.DiscountCardMask).</summary>
        DiscountCard = 9,

        /// <summary>Штрихкод торговой сети ("~" перед кодом).</summary>
        ExBarcode = 10,

        /// <summary>Код транспортной упаковки SSCC (18 цифр или "00" + 18 цифр).</summary>
        BoxBarcode = 11,

        /// <summary>Код маркировки (КИЗ/SGTIN: "01" + GTIN(14) + "21" + серийный номер).</summary>
        KiZ = 12,
        SGTIN = KiZ,

        /// <summary>Серия партии ("#" перед серией).</summary>
        SerialNumber = 13,

        /// <summary>Производитель ("!" перед названием).</summary>
        Manufacturer = 14,

        /// <summary>Внутренний штрихкод аптеки (EAN-13 с префиксом 2).</summary>
        InternalBarcode = 15,

        /// <summary>Внутренний штрихкод без контрольной цифры (12 цифр с префиксом 2).</summary>
        InternalBarcodeShort = 16,

        /// <summary>Короткий код товара интернет-заказа ("=" перед кодом).</summary>
        WareShortCode = 17
    }
}

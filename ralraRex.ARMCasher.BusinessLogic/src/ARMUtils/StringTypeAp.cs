namespace ralraRex.ARMUtils
{
    /// <summary>
    /// Что ввёл кассир в строку поиска окна подбора товара (АП).
    /// </summary>
    public enum StringTypeAp
    {
        Empty,
        /// <summary>Штрихкод товара (EAN-8/13).</summary>
        Ean,
        Barcode,
        /// <summary>Код маркировки (DataMatrix).</summary>
        Kiz,
        /// <summary>GTIN.</summary>
        Gtin,
        /// <summary>Код товара.</summary>
        GoodsCode,
        Article,
        ArticleForSearch,
        /// <summary>Цена.</summary>
        Price,
        /// <summary>Наименование.</summary>
        Name,
        Text,
        TradeName,
        /// <summary>МНН (действующее вещество).</summary>
        ActSubstance,
        /// <summary>Производитель.</summary>
        Manufacturer,
        /// <summary>ЖНВЛП.</summary>
        Jnvlp,
        /// <summary>Группа (ГКК).</summary>
        Gcc,
        /// <summary>Синоним.</summary>
        Son
    }
}

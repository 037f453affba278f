namespace ralraRex.GoodsDefect.BaseClasses
{
    /// <summary>
    /// Кодировка dbf-файла
    /// </summary>
    public enum EncodingEnum
    {
        //866
        DOS,
        //1251
        Win,
        //Стандартное
        Default
    }
    /// <summary>
    /// Поля для заполнения классификаторов
    /// </summary>
    public enum DefectImportField
    {
        /// <summary>
        /// These member names match field names of the import source; renaming them changes the
        /// expected field mapping.
        /// </summary>
        NUMBER, //№ п/п
        DRUGTXT, //Лекарственное средство (торговое наименование)
        MNFNM, //Производитель
        COUNTRYR, //Страна производитель
        SERIESNR, //номер серии
        SPECNM, //вид дефекта
        LETTERNR, //Письмо МЗ
        LETTERDATE,//Дата письма
        SUPPLIER,//Поставщик
        ORDERER,//Заказчик
    }
    /// <summary>
    /// Провайдер для внешнего источника данных
    /// </summary>
    public enum DbfProvider
    {
        /// <summary>
        /// OleDB
        /// </summary>
        OleDB,
        /// <summary>
        /// Odbc
        /// </summary>
        ODBC
    }

}

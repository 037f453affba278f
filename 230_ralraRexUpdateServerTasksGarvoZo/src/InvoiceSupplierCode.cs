/*
 * Describes one row of the supplier-code mapping: a supplier id paired with the code that stands
 * for that supplier inside documents. Both are required strings, tied to the columns id and code
 * and numbered 1 and 2 by CsvOrder.
 */
namespace ralraRex.UpdateServer.Tasks.GarvoZo
{
    /// <summary>
    /// Соответствие кодов поставщика для импорта поставщиков
    /// </summary>
    class InvoiceSupplierCode
    {
        /// <summary>
        /// Идентификатор поставщика
        /// </summary>
        [DataReaderProperty("id", "varchar(max) not null")]
        [CsvOrder(1)]
        public string SupplierId
        {
            get;
            set;
        }

        /// <summary>
        /// Код поставщика в документе
        /// </summary>
        [DataReaderProperty("code", "varchar(max) not null")]
        [CsvOrder(2)]
        public string Code
        {
            get;
            set;
        }

    }
}

/*
 * Holds one supplier record for import: code, short and full names, tax and registration numbers,
 * legal and actual addresses, and bank. Each property is tied by DataReaderProperty to a column
 * name and SQL type, and by CsvOrder to a number running from 0 for Code to 9 for Kpp in
 * declaration order. Only Code and Name have not null column types; the other eight columns accept
 * missing values. Renumbering a CsvOrder or renaming a column changes what the processor's table
 * and procedure receive, so both attributes must stay in step with them.
 */
namespace ralraRex.UpdateServer.Tasks.GarvoZo
{
    /// <summary>
    /// Поставщик
    /// </summary>
    class Supplier
    {
		/// <summary>
		/// Код
		/// </summary>
        [DataReaderProperty("code", "varchar(max) not null")]
        [CsvOrder(0)]
        public string Code
        {
            // Code is the first numbered field (CsvOrder 0) and, with Name, one of the two
            // required columns.
            get;
            set;
        }

		/// <summary>
		/// Сокращенное название
		/// </summary>
        [DataReaderProperty("name", "varchar(max) not null")]
        [CsvOrder(1)]
        public string Name
        {
            get;
            set;
        }

		/// <summary>
		/// Полное название
		/// </summary>
        [DataReaderProperty("full_name", "varchar(max)")]
        [CsvOrder(2)]
        public string FullName
        {
            get;
            set;
        }

        /// <summary>
        /// ИНН
        /// </summary>
        [DataReaderProperty("inn", "varchar(max)")]
        [CsvOrder(3)]
        public string Inn
        {
            get;
            set;
        }

        /// <summary>
        /// Юридический адрес
        /// </summary>
        [DataReaderProperty("uaddress", "varchar(max)")]
        [CsvOrder(4)]
        public string UAddress
        {
            get;
            set;
        }

        /// <summary>
        /// Фактический адрес
        /// </summary>
        [DataReaderProperty("faddress", "varchar(max)")]
        [CsvOrder(5)]
        public string FAddress
        {
            get;
            set;
        }

        /// <summary>
        /// ОКПО
        /// </summary>
        [DataReaderProperty("okpo", "varchar(max)")]
        [CsvOrder(6)]
        public string Okpo
        {
            get;
            set;
        }

        /// <summary>
        /// Банк
        /// </summary>
        [DataReaderProperty("bank", "varchar(max)")]
        [CsvOrder(7)]
        public string Bank
        {
            get;
            set;
        }

        /// <summary>
        /// ОКОНХ
        /// </summary>
        [DataReaderProperty("okonh", "varchar(max)")]
        [CsvOrder(8)]
        public string Okonh
        {
            get;
            set;
        }

        /// <summary>
        /// KPP
        /// </summary>
        [DataReaderProperty("kpp", "varchar(max)")]
        [CsvOrder(9)]
        public string Kpp
        {
            get;
            set;
        }
    }
}

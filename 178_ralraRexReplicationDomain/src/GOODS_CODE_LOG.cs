/*
 * Records one edit of a contractor's goods code, along with invoice name, code, barcode, producer
 * and country values. Returns the T-SQL for a temp table #T with the same thirteen columns in
 * declaration order.
 */
namespace ralraRex.Replication.Domain
{
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    [DataContract]
    public class GOODS_CODE_LOG : IBaseRepl2Entity
    {
        /// <summary>
        /// Nullable here and in #T. This class only carries the value and does not compute it.
        /// </summary>
        public int? HASH { get; set; }
        public Guid ID_CONTRACTOR_GLOBAL { get; set; }
        public Guid ID_GOODS_GLOBAL { get; set; }
        /// <summary>
        /// GOODS_CODE, GOODS_NAME and STATUS map to NOT NULL varchar columns, so a null string in
        /// any of them fails the insert into #T.
        /// </summary>
        public string GOODS_CODE { get; set; }
        public string GOODS_NAME { get; set; }
        public string INVOICE_NAME { get; set; }
        public string INVOICE_CODE { get; set; }
        /// <summary>
        /// Each INVOICE_ column allows NULL in #T, so missing invoice data is stored as NULL.
        /// </summary>
        public string INVOICE_BARCODE { get; set; }
        public string INVOICE_PRODUCER { get; set; }
        public string INVOICE_COUNTRY { get; set; }
        public Guid USER_ID_GLOBAL { get; set; }
        public DateTime DATE_EDIT { get; set; }
        public string STATUS { get; set; }

        public static string GetTempTableScript()
        {
            return @"CREATE TABLE #T
                (
                    HASH int NULL,
                    ID_CONTRACTOR_GLOBAL uniqueidentifier NOT NULL,
                    ID_GOODS_GLOBAL uniqueidentifier NOT NULL,
                    GOODS_CODE varchar(40) NOT NULL,
                    GOODS_NAME varchar(255) NOT NULL,
                    INVOICE_NAME varchar(255) NULL,
                    INVOICE_CODE varchar(40) NULL,
                    INVOICE_BARCODE varchar(40) NULL,
                    INVOICE_PRODUCER varchar(150) NULL,
                    INVOICE_COUNTRY varchar(150) NULL,
                    USER_ID_GLOBAL uniqueidentifier NOT NULL,
                    DATE_EDIT datetime NOT NULL,
                    STATUS varchar(40) NOT NULL
                )";
        }
    }
}

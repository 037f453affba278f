/*
 * Holds one online-shop order as a replication record and supplies the T-SQL for a temp table #T
 * whose nineteen columns mirror the properties in declaration order. Each nullable value type
 * lines up with a NULL column, and the byte and short fields map to tinyint and smallint.
 */
namespace ralraRex.Replication.Domain.EShop
{
    using System;
    using System.Runtime.Serialization;
    using ralraRex.Replication.Domain;

    [Serializable]
    [DataContract(IsReference = false)]
    public class ESHOP_ORDER : IBaseRepl2Entity
    {
        public Guid ID_ESHOP_ORDER { get; set; }
        public Guid? ID_WHOLESALE_BID { get; set; }
        public string EXTERNAL_ID { get; set; }
        public int STATUS { get; set; }
        /// <summary>
        /// Stored in a money column, which keeps only four decimal places, so finer fractions do
        /// not survive the round trip.
        /// </summary>
        public decimal SUM { get; set; }
        public string BARCODE { get; set; }
        public byte? PAYMENT_TYPE { get; set; }
        public bool IS_HOME_DELIVERY { get; set; }
        public DateTime? DELIVERY_DATE_FROM { get; set; }
        public DateTime? DELIVERY_DATE_TO { get; set; }
        public string COMMENT { get; set; }
        public Guid? ID_ESHOP_DELIVERY_POINT { get; set; }
        public DateTime DATE_CREATED { get; set; }
        public byte RECEPTION_TYPE { get; set; }
        public string RETURN_COMMENT { get; set; }
        /// <summary>
        /// A short matches smallint, so the range is -32768 to 32767 on both sides.
        /// </summary>
        public short ROUND { get; set; }
        public DateTime DATE_MODIFIED { get; set; }
        public Guid? ID_ESHOP_REGIONS_GLOBAL { get; set; }
        public string MANAGER_NAME { get; set; }

        /// <summary>
        /// Returns fixed text. EXTERNAL_ID and BARCODE are NOT NULL columns here, so a row needs
        /// values for both before it can be inserted.
        /// </summary>
        public static string GetTempTableScript()
        {
            return @"CREATE TABLE #T
(
	[ID_ESHOP_ORDER] [uniqueidentifier] NOT NULL,
	[ID_WHOLESALE_BID] [uniqueidentifier] NULL,
	[EXTERNAL_ID] [varchar](100) NOT NULL,
	[STATUS] [int] NOT NULL,
	[SUM] [money] NOT NULL,
	[BARCODE] [varchar](20) NOT NULL,
	[PAYMENT_TYPE] [tinyint] NULL,
	[IS_HOME_DELIVERY] [bit] NOT NULL,
	[DELIVERY_DATE_FROM] [datetime] NULL,
	[DELIVERY_DATE_TO] [datetime] NULL,
	[COMMENT] [varchar](300) NULL,
	[ID_ESHOP_DELIVERY_POINT] [uniqueidentifier] NULL,
	[DATE_CREATED] [datetime] NOT NULL,
	[RECEPTION_TYPE] [tinyint] NOT NULL,
	[RETURN_COMMENT] [varchar](500) NULL,
	[ROUND] [smallint] NOT NULL,
	[DATE_MODIFIED] [datetime] NOT NULL,
	[ID_ESHOP_REGIONS_GLOBAL] [uniqueidentifier] NULL,
	[MANAGER_NAME] [varchar](300) NULL
)";
        }
    }
}

/*
 * Holds one barcode row for replication, keyed by ID_BAR_CODE_GLOBAL and tied to goods by
 * ID_GOODS_GLOBAL, and supplies the SQL that creates a matching local temp table.
 */
using System;

namespace ralraRex.Replication.Domain
{
    /// <summary>
    /// Штрих-коды
    /// </summary>
    public class BAR_CODE : IBaseRepl2Entity
    {
        /// <summary>
        /// ID штрих-кода 
        /// </summary>
        public Guid ID_BAR_CODE_GLOBAL { get; set; }
        public Guid ID_GOODS_GLOBAL { get; set; }
        /// <summary>
        /// Штрихкод 
        /// </summary>
        public string CODE { get; set; }
        /// <summary>
        /// Мнемокод
        /// </summary>
        public string MNEMOCODE { get; set; }
        public DateTime? DATE_MODIFIED { get; set; }
        public DateTime? DATE_DELETED { get; set; }
        public Guid? ID_CONTRACTOR_GLOBAL { get; set; }
        /// <summary>
        /// The #T columns mirror the seven properties in order; its primary key rejects a second
        /// row with the same ID_BAR_CODE_GLOBAL, and CODE and MNEMOCODE are varchar of 256 and 40.
        /// </summary>
        public static string GetTempTableScript()
        {
            return @"CREATE TABLE #T
(
	[ID_BAR_CODE_GLOBAL] [uniqueidentifier] NOT NULL primary key,
    [ID_GOODS_GLOBAL] [uniqueidentifier] NOT NULL,
	[CODE] [varchar](256) NULL,
	[MNEMOCODE] [varchar](40) NULL,
	[DATE_MODIFIED] [datetime] NULL,
	[DATE_DELETED] [datetime] NULL,
	[ID_CONTRACTOR_GLOBAL] [uniqueidentifier] NULL,
)";
        }
    }
}

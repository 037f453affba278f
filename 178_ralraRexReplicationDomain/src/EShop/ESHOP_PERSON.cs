/*
 * Holds a person attached to an online-shop order through ID_ESHOP_ORDER as a replication record,
 * and returns the T-SQL for a temp table #T with matching columns in declaration order.
 */
namespace ralraRex.Replication.Domain.EShop
{
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    [DataContract(IsReference = false)]
    public class ESHOP_PERSON : IBaseRepl2Entity
    {
        public Guid ID_ESHOP_PERSON { get; set; }
        public byte TYPE { get; set; }
        public string NAME { get; set; }
        public string FULL_NAME { get; set; }
        /// <summary>
        /// Bounded by varchar(16) in #T, and NAME and FULL_NAME by varchar(60), so longer text
        /// cannot be stored unchanged.
        /// </summary>
        public string PHONE { get; set; }
        public string ADDRESS { get; set; }
        public string EMAIL { get; set; }
        public string EXTERNAL_ID { get; set; }
        public Guid ID_ESHOP_ORDER { get; set; }
        public Guid? ID_ESHOP_REGIONS_GLOBAL { get; set; }

        public static string GetTempTableScript()
        {
            return @"CREATE TABLE #T
(
	[ID_ESHOP_PERSON] [uniqueidentifier] NOT NULL,
	[TYPE] [tinyint] NOT NULL,
	[NAME] [varchar](60) NULL,
	[FULL_NAME] [varchar](60) NULL,
	[PHONE] [varchar](16) NULL,
	[ADDRESS] [varchar](200) NULL,
	[EMAIL] [varchar](100) NULL,
	[EXTERNAL_ID] [varchar](100) NOT NULL,
	[ID_ESHOP_ORDER] [uniqueidentifier] NOT NULL,
	[ID_ESHOP_REGIONS_GLOBAL] [uniqueidentifier] NULL
)";
        }
    }
}

/*
 * Four replication records for compensated discounts and the product mapping they use, each
 * pairing its properties with a static method that returns a T-SQL script creating a matching
 * local temporary table #T. The header record carries the discount's code, name, date range and
 * state ids. Item rows join a discount to a product and a member by integer ids, with a money
 * discount and a pack limit. Member rows tie a member id to company and department ids, and
 * product rows map an integer product id to global GUIDs.
 */
using System;

namespace ralraRex.Replication.Domain.GARRONEX
{
    public class GARRONEX_COMPENSATED_DISCOUNT_ITEM : IBaseRepl2Entity
    {
        public int ID_ITEM { get; set; }

        public int ID_DISCOUNT { get; set; }

        public int ID_PRODUCT { get; set; }

        public int ID_MEMBER { get; set; }

        public int MAX_PACK_AMOUNT { get; set; }

        public decimal DISCOUNT { get; set; }

        public bool DELETED { get; set; }

        /// <summary>
        /// Returns a script rebuilt from a verbatim literal on each call, with columns in the
        /// property order, money for DISCOUNT and bit for DELETED. Every class here names its table
        /// #T, so in one SQL Server session only one of these tables can exist at a time.
        /// </summary>
        public static string GetTempTableScript()
        {
            var qqq = @"CREATE TABLE #T
(
    [ID_ITEM] [int] NOT NULL,
	[ID_DISCOUNT] [int] NOT NULL,
	[ID_PRODUCT] [int] NOT NULL,
	[ID_MEMBER] [int] NULL,
	[MAX_PACK_AMOUNT] [int] NOT NULL,
	[DISCOUNT] [money] NOT NULL,
	[DELETED] [bit] NULL
)";

            return qqq;
        }
    }

    public class GARRONEX_COMPENSATED_DISCOUNT_MEMBER : IBaseRepl2Entity
    {
        public int ID_MEMBER { get; set; }

        public int ID_COMPANY { get; set; }

        public int ID_DEPARTMENT { get; set; }

        public bool DELETED { get; set; }

        public static string GetTempTableScript()
        {
            var qqq = @"CREATE TABLE #T
(
    [ID_MEMBER] [int] NOT NULL,
	[ID_COMPANY] [int] NOT NULL,
	[ID_DEPARTMENT] [int] NOT NULL,
    [DELETED] [bit] NOT NULL
)";

            return qqq;
        }
    }

    public class GARRONEX_COMPENSATED_DISCOUNT : IBaseRepl2Entity
    {
        public int ID_DISCOUNT { get; set; }

        public string CODE { get; set; }

        public string NAME { get; set; }

        public DateTime DATE_FROM { get; set; }

        public DateTime DATE_TO { get; set; }

        public int ID_MEMBER_TYPE { get; set; }

        public int ID_DISCOUNT_TYPE { get; set; }

        public int ID_STATE { get; set; }

        public bool IS_MYHEALTH_ONLY { get; set; }

        public string DESCRIPTION { get; set; }

        /// <summary>
        /// Nullable, in step with the NULL DELETED column in the script below.
        /// </summary>
        public bool? DELETED { get; set; }

        public static string GetTempTableScript()
        {
            var qqq = @"CREATE TABLE #T
(
    [ID_DISCOUNT] [int] NOT NULL,
	[CODE] [nvarchar](50) NOT NULL,
	[NAME] [nvarchar](255) NOT NULL,
	[DATE_FROM] [datetime] NOT NULL,
	[DATE_TO] [datetime] NOT NULL,
	[ID_MEMBER_TYPE] [int] NOT NULL,
	[ID_DISCOUNT_TYPE] [int] NOT NULL,
	[ID_STATE] [int] NOT NULL,
	[IS_MYHEALTH_ONLY] [bit] NOT NULL,
	[DESCRIPTION] [nvarchar](255) NOT NULL,
	[DELETED] [bit] NULL
)";

            return qqq;
        }
    }

    public class GARRONEX_COMPENSATED_DISCOUNT_PRODUCT : IBaseRepl2Entity
    {
        public int ID_PRODUCT { get; set; }

        public Guid ID_GOODS_ES_GLOBAL { get; set; }

        public Guid? ID_GOODS_GLOBAL { get; set; }

        public int GARRONEX_ID { get; set; }

        public static string GetTempTableScript()
        {
            var qqq = @"CREATE TABLE #T
(
    [ID_PRODUCT] [int] NOT NULL,
	[ID_GOODS_ES_GLOBAL] [uniqueidentifier] NOT NULL,
    [ID_GOODS_GLOBAL] [uniqueidentifier] NULL,
	[GARRONEX_ID] [int] NOT NULL
)";

            return qqq;
        }
    }
}

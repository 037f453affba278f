/*
 * Three replication records for promotions: the promotion header and its addition and substitute
 * rows, which point back to it by ID_PROMOTION. Each class pairs its properties with a static
 * GetTempTableScript that returns a T-SQL CREATE TABLE for a local temporary table #T, with
 * columns in the property order. All three identify goods by an integer id, a GUID and an optional
 * global goods GUID, together with a category id and an entity type id. The header also links to
 * key phrases through ID_ADDITION_KEY_PHRASE and ID_SUBSTITUTE_KEY_PHRASE and carries active and
 * deleted flags.
 */
using System;

namespace ralraRex.Replication.Domain.GARRONEX
{
    public class GARRONEX_PROMOTION : IBaseRepl2Entity
    {
        public int ID { get; set; }

        public string CODE { get; set; }

        public Guid GUID_ES { get; set; }

        public int ID_GOODS { get; set; }

        public Guid? ID_GOODS_GLOBAL { get; set; }

        public int ID_GOODS_CATEGORY { get; set; }

        public int ID_ADDITION_KEY_PHRASE { get; set; }

        public int ID_SUBSTITUTE_KEY_PHRASE { get; set; }

        public int ID_ENTITY_TYPE { get; set; }

        public string DESCRIPTION { get; set; }

        public bool DELETED { get; set; }

        public bool IS_ACTIVE { get; set; }

        public DateTime? DATE_MODIFIED { get; set; }

        /// <summary>
        /// The text columns use the Cyrillic_General_CI_AS collation, so comparisons on CODE and
        /// DESCRIPTION ignore case whatever the database default collation is. ID_GOODS_GLOBAL and
        /// DATE_MODIFIED declare no nullability and take the session's default for it, in line with
        /// their nullable properties.
        /// </summary>
        public static string GetTempTableScript()
        {
            var qqq = @"CREATE TABLE #T
                (
                    [ID] [int] NOT NULL,          
                    [CODE] [nvarchar] (50) COLLATE Cyrillic_General_CI_AS NOT NULL,          
                    [GUID_ES] [uniqueidentifier] NOT NULL,          
                    [ID_GOODS] [int] NOT NULL,          
                    [ID_GOODS_GLOBAL] [uniqueidentifier],          
                    [ID_GOODS_CATEGORY] [int] NOT NULL,          
                    [ID_ADDITION_KEY_PHRASE] [int] NOT NULL,          
                    [ID_SUBSTITUTE_KEY_PHRASE] [int] NOT NULL,          
                    [ID_ENTITY_TYPE] [int] NOT NULL,          
                    [DESCRIPTION] [nvarchar] (255) COLLATE Cyrillic_General_CI_AS NOT NULL,   
                    [DELETED] [bit] NOT NULL,          
					[IS_ACTIVE] [bit] NOT NULL,
                    [DATE_MODIFIED] [datetime]
                )";

            return qqq;
        }
    }

    /// <summary>
    /// Has the same columns and script as GARRONEX_PROMOTION_SUBSTITUTE below.
    /// </summary>
    public class GARRONEX_PROMOTION_ADDITION : IBaseRepl2Entity
    {
        public int ID { get; set; }

        public int ID_PROMOTION { get; set; }

        public Guid GUID_ES { get; set; }

        public int ID_GOODS { get; set; }

        public Guid? ID_GOODS_GLOBAL { get; set; }

        public int ID_GOODS_CATEGORY { get; set; }

        public int ID_ENTITY_TYPE { get; set; }

        public static string GetTempTableScript()
        {
            var qqq = @"CREATE TABLE #T
                (
                    [ID] [int] NOT NULL,          
                    [ID_PROMOTION] [int] NOT NULL,          
                    [GUID_ES] [uniqueidentifier] NOT NULL,          
                    [ID_GOODS] [int] NOT NULL,          
                    [ID_GOODS_GLOBAL] [uniqueidentifier],
                    [ID_GOODS_CATEGORY] [int] NOT NULL,
                    [ID_ENTITY_TYPE] [int] NOT NULL
                )";

            return qqq;
        }
    }

    /// <summary>
    /// Row of a promotion's substitute set, tied to the header through ID_PROMOTION.
    /// </summary>
    public class GARRONEX_PROMOTION_SUBSTITUTE : IBaseRepl2Entity
    {
        public int ID { get; set; }

        public int ID_PROMOTION { get; set; }

        public Guid GUID_ES { get; set; }

        public int ID_GOODS { get; set; }

        public Guid? ID_GOODS_GLOBAL { get; set; }

        public int ID_GOODS_CATEGORY { get; set; }

        public int ID_ENTITY_TYPE { get; set; }

        public static string GetTempTableScript()
        {
            var qqq = @"CREATE TABLE #T
                (
                    [ID] [int] NOT NULL,          
                    [ID_PROMOTION] [int] NOT NULL,          
                    [GUID_ES] [uniqueidentifier] NOT NULL,
                    [ID_GOODS] [int] NOT NULL,          
                    [ID_GOODS_GLOBAL] [uniqueidentifier],          
                    [ID_GOODS_CATEGORY] [int] NOT NULL,          
                    [ID_ENTITY_TYPE] [int] NOT NULL
                )";

            return qqq;
        }
    }
}

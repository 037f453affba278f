/*
 * Replication record linking a marketing key phrase id to goods by a GUID and an optional global
 * goods GUID; GetTempTableScript returns a matching T-SQL script for temporary table #T, where
 * ID_GOODS_GLOBAL is the only nullable column.
 */
using System;

namespace ralraRex.Replication.Domain.GARRONEX
{
    public class GARRONEX_MARKETING_KEY_PHRASE_GOODS : IBaseRepl2Entity
    {
        public int ID { get; set; }

        public Guid GUID_ES { get; set; }

        public int ID_KEY_PHRASE { get; set; }

        public Guid? ID_GOODS_GLOBAL { get; set; }

        public static string GetTempTableScript()
        {
            var qqq = @"CREATE TABLE #T
                (
                    [ID] [int] NOT NULL,
	                [GUID_ES] [uniqueidentifier] NOT NULL,
                    [ID_KEY_PHRASE] [int] NOT NULL,
                    [ID_GOODS_GLOBAL] [uniqueidentifier] NULL
                )";

            return qqq;
        }
    }
}

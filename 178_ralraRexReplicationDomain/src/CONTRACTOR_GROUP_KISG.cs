/*
 * Holds a day count and a coefficient tied to a contractor group, and supplies a #T script keyed
 * by the row's own global Guid.
 */
using System;

namespace ralraRex.Replication.Domain
{
    public class CONTRACTOR_GROUP_KISG : IBaseRepl2Entity
    {
        public Guid ID_CONTRACTOR_GROUP_KISG_GLOBAL { get; set; }
        public Guid ID_CONTRACTOR_GROUP_GLOBAL { get; set; }
        /// <summary>
        /// DAYS is short to match its smallint NOT NULL column.
        /// </summary>
        public short DAYS { get; set; }
        /// <summary>
        /// KOEFF_VALUE is a double in code but a money column in #T, which keeps four decimal
        /// places, so finer fractions are lost when staged.
        /// </summary>
        public double KOEFF_VALUE { get; set; }
        public DateTime? DATE_DELETED { get; set; }
        public DateTime? DATE_MODIFIED { get; set; }

        public static string GetTempTableScript()
        {
            return @"CREATE TABLE #T
            (
                [ID_CONTRACTOR_GROUP_KISG_GLOBAL] [uniqueidentifier] NOT NULL PRIMARY KEY CLUSTERED,
                [ID_CONTRACTOR_GROUP_GLOBAL] [uniqueidentifier] NOT NULL,
                [DAYS] [smallint] NOT NULL,
                [KOEFF_VALUE] [money] NOT NULL,
                [DATE_DELETED] [datetime] NULL,
                [DATE_MODIFIED] [datetime] NULL
            )";
        }
    }
}

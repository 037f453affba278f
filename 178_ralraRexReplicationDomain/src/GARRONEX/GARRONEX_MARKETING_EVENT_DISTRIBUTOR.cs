/*
 * Links a marketing event to a distributor with an int priority, and scripts a three-column #T
 * table in which every column is NOT NULL.
 */
namespace ralraRex.Replication.Domain.GARRONEX
{
    public class GARRONEX_MARKETING_EVENT_DISTRIBUTOR : IBaseRepl2Entity
    {
        public int ID_EVENT { get; set; }
        public int ID_DISTRIBUTOR { get; set; }
        public int PRIORITY { get; set; }

        public static new string GetTempTableScript()
        {
            return
            @"CREATE TABLE #T
(
    [ID_EVENT] [int] NOT NULL,
	[ID_DISTRIBUTOR] [int] NOT NULL,
	[PRIORITY] [int] NOT NULL
)";
        }
    }
}

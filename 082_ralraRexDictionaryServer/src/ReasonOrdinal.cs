/*
 * Holds the column positions of three reader columns, not their values, looked up once by name so
 * that later rows can be read by index.
 */
using System.Data;

namespace ralraRex.Dictionary.Server
{
    class ReasonOrdinal
    {
        public int ID_UNSATISFIED_DEMAND_REASON_GLOBAL { get; set; }
        public int REASON { get; set; }
        public int DATE_DELETED { get; set; }


        static public ReasonOrdinal FromReader(IDataReader reader)
        {
            // GetOrdinal throws IndexOutOfRangeException if any of the three columns is missing
            // from the reader's current result.
            var r = new ReasonOrdinal
                        {
                            ID_UNSATISFIED_DEMAND_REASON_GLOBAL = reader.GetOrdinal("ID_UNSATISFIED_DEMAND_REASON_GLOBAL"),
                            REASON = reader.GetOrdinal("REASON"),
                            DATE_DELETED = reader.GetOrdinal("DATE_DELETED"),
                        };
            return r;
        }

    }
}

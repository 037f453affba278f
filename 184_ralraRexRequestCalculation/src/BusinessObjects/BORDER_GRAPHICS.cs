/*
 * Holds a date span and a day count read from one database row. FromDataReader fills the three
 * fields from the MIN_DATE, MAX_DATE and COUNT_DAYS columns, and the properties then read or
 * overwrite those values with no checks.
 */
using System;
using System.Data.SqlClient;
using ralraRex.MetaData.Core;

namespace ralraRex.Request.Calculation.BusinessObjects
{
    public class BORDER_GRAPHICS
    {
        #region fields
        private DateTime min_date;
        private DateTime max_date;
        private int count_days;
        #endregion fields

        #region prorerties
        public int COUNT_DAYS
        {
            get { return this.count_days; }
            set { this.count_days = value; }
        }
        public DateTime MIN_DATE
        {
            get { return this.min_date; }
            set { this.min_date = value; }
        }
        public DateTime MAX_DATE
        {
            get { return this.max_date; }
            set { this.max_date = value; }
        }
        #endregion prorertiesc
        public void FromDataReader(SqlDataReader reader)
        {
            // Each column is fetched by name, so the reader's current row must have all three
            // columns; an unknown column name makes the SqlDataReader indexer throw.
            this.min_date = (DateTime)Utils.GetDate(reader["MIN_DATE"]);
            this.max_date = (DateTime)Utils.GetDate(reader["MAX_DATE"]);
            this.count_days = (int)Utils.GetInt(reader["COUNT_DAYS"]);
        }
    }
}

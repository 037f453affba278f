/*
 * Represents a numbered date range that is loaded from a SqlDataReader or a DataRow, copied with
 * Clone and written out as XML child nodes. The loaders, Clone and ToXml all work on the same
 * three values: interval id, start date and end date. PERIODS keeps one of these per period.
 */
using System;
using System.Xml;
using ralraRex.MetaData.Core;
using System.Data;
using System.Data.SqlClient;

namespace ralraRex.Request.Calculation.BusinessObjects
{
    public class INTERVAL : ICloneable
    {
        private int id_interval;
        private DateTime date_from;
        private DateTime date_to;

        public DateTime DATE_TO
        {
            get { return this.date_to; }
            set { this.date_to = value; }
        }
        public DateTime DATE_FROM
        {
            get { return this.date_from; }
            set { this.date_from = value; }
        }
        public int ID_INTERVAL
        {
            get { return this.id_interval; }
            set { this.id_interval = value; }
        }

        public void FromDataReader( SqlDataReader reader )
        {
            this.date_from = (DateTime)Utils.GetDate( reader["DATE_FROM"] );
            this.date_to = (DateTime)Utils.GetDate( reader["DATE_TO"] );
            this.id_interval = (int)Utils.GetInt( reader["ID_INTERVAL"] );
        }

        /// <summary>
        /// Reads the same three columns as FromDataReader, but from a DataRow. The order differs
        /// from FromDataReader, which does not matter because each field is set on its own.
        /// </summary>
        public void FromDataRow( DataRow dr )
        {
            this.id_interval = (int)Utils.GetInt( dr, "ID_INTERVAL" );
            this.date_from = (DateTime)Utils.GetDate( dr, "DATE_FROM" );
            this.date_to = (DateTime)Utils.GetDate( dr, "DATE_TO" );
        }
        #region ICloneable Members

        /// <summary>
        /// Because all three fields are value types, the new INTERVAL shares no state with the
        /// source, and later changes to either object do not affect the other.
        /// </summary>
        public object Clone()
        {
            return new INTERVAL()
            {
                ID_INTERVAL = ID_INTERVAL,
                DATE_FROM = DATE_FROM,
                DATE_TO = DATE_TO
            };
        }

        /// <summary>
        /// INTERVAL does not store the calculation id, so the caller supplies it and it is written
        /// as the first node, ahead of the interval's own values. The int id is passed to AddNode
        /// as a long.
        /// </summary>
        public void ToXml( XmlNode node, Guid id_request_calculation )
        {
            Utils.AddNode( node, "ID_REQUEST_CALCULATION", id_request_calculation );
            Utils.AddNode( node, "ID_INTERVAL", (long)this.id_interval );
            Utils.AddNode( node, "DATE_FROM", this.date_from );
            Utils.AddNode( node, "DATE_TO", this.date_to );
        }
        #endregion
    }
}

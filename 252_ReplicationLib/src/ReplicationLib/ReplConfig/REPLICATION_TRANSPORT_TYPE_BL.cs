/*
 * Reads the transport type catalog from dbo.REPLICATION_TRANSPORT_TYPE through Dapper on the
 * shared ReplicationConnection.Connection, mapping each row onto REPLICATION_TRANSPORT_TYPE by
 * matching column names to property names. ListAll returns every row, and ListActive returns only
 * rows that are not marked deleted. Both are sorted by NAME.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dapper;
using ralraRex.Replication;

namespace ReplicationLib.ReplConfig
{
    public class REPLICATION_TRANSPORT_TYPE
    {
        #region Fields

        public Int32 TRANSPORT_TYPE
        {
            get; set;
        }

        public String MNEMOCODE
        {
            get; set;
        }

        public String NAME
        {
            get; set;
        }

        /// <summary>
        /// A null value marks an active type, and ListActive filters on exactly that.
        /// </summary>
        public DateTime? DELETED
        {
            get; set;
        }

        #endregion
    }

    public class REPLICATION_TRANSPORT_TYPE_BL
    {
        public static List<REPLICATION_TRANSPORT_TYPE> ListAll()
        {
            String sql = @"SELECT * FROM dbo.REPLICATION_TRANSPORT_TYPE ORDER BY NAME";
            return ReplicationConnection.Connection.Query<REPLICATION_TRANSPORT_TYPE>(sql).ToList();
        }

        public static List<REPLICATION_TRANSPORT_TYPE> ListActive()
        {
            String sql = @"SELECT * FROM dbo.REPLICATION_TRANSPORT_TYPE WHERE DELETED IS NULL ORDER BY NAME";
            return ReplicationConnection.Connection.Query<REPLICATION_TRANSPORT_TYPE>(sql).ToList();
        }

    }
}

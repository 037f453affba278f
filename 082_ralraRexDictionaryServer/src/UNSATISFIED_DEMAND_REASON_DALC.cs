/*
 * Reads and writes unsatisfied-demand reasons through stored procedures, building the objects
 * itself instead of using a base-class loader. The connection string comes either from
 * DataService_BL or from the caller. Each method opens a new connection only after its command is
 * set up. Load and List resolve column ordinals once per reader with ReasonOrdinal and hand each
 * row to ReadObject. Save sends the object as XML and reads the new ID from an output parameter.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Xml.Linq;
using ralraRex.Common;
using ralraRex.Interfaces;
using ralraRex.MetaData.Server;
using ralraRex.Dictionary.BusinessObjects;

namespace ralraRex.Dictionary.Server
{
    public class UNSATISFIED_DEMAND_REASON_DALC : DALCBase
    {
        /// <summary>
        /// A constructor sets this once, and every method uses it; nothing else changes it.
        /// </summary>
        private string ConnectionString { get; set; }

        public UNSATISFIED_DEMAND_REASON_DALC()
            : base(typeof (UNSATISFIED_DEMAND_REASON), "UNSATISFIED_DEMAND_REASON", "UNSATISFIED_DEMAND_REASON")
        {
            mapper = new LowerMapper();
            // A DataService_BL is created only to take its connection string.
            var ds = new DataService_BL();
            this.ConnectionString = ds.ConnectionString;
        }

        public UNSATISFIED_DEMAND_REASON_DALC(string connectionString)
            : base(typeof (UNSATISFIED_DEMAND_REASON), "UNSATISFIED_DEMAND_REASON", "UNSATISFIED_DEMAND_REASON")
        {
            this.ConnectionString = connectionString;
        }

        public UNSATISFIED_DEMAND_REASON Load(long id)
        {
            using (var conn = new SqlConnection(this.ConnectionString))
            {
                using (var cmd = new SqlCommand("USP_UNSATISFIED_DEMAND_REASON_LOAD", conn) {CommandType = CommandType.StoredProcedure})
                {
                    cmd.Parameters.AddWithValue("ID_UNSATISFIED_DEMAND_REASON", id);

                    conn.Open();
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        // Only the first row is read; an empty result falls through to the null
                        // return below.
                        if (reader.Read())
                        {
                            return this.ReadObject(reader, ReasonOrdinal.FromReader(reader));
                        }
                    }
                }
            }
            return null;
        }

        public ArrayList List(string filter)
        {
            using (var conn = new SqlConnection(this.ConnectionString))
            {
                using (
                    var cmd = new SqlCommand("PL_UNSATISFIED_DEMAND_REASON", conn) {CommandType = CommandType.StoredProcedure}
                    )
                {
                    cmd.Parameters.AddWithValue("FILTER", filter);

                    conn.Open();
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        var list = new ArrayList();
                        // Ordinals are taken from the reader's schema before the first Read and
                        // reused for every row.
                        var ordinals = ReasonOrdinal.FromReader(reader);
                        while (reader.Read())
                        {
                            UNSATISFIED_DEMAND_REASON unsatisfiedDemandReason = ReadObject(reader, ordinals);
                            list.Add(unsatisfiedDemandReason);
                        }
                        return list;
                    }
                }
            }
        }

        public void Delete(long id, bool isDeleting)
        {
            using (var conn = new SqlConnection(ConnectionString))
            {
                using (
                    var cmd = new SqlCommand("USP_UNSATISFIED_DEMAND_REASON_DEL", conn)
                        {
                            CommandType = CommandType.StoredProcedure
                        })
                {
                    cmd.Parameters.AddWithValue("ID_UNSATISFIED_DEMAND_REASON", id);
                    cmd.Parameters.AddWithValue("IS_DELETING", isDeleting);

                    conn.Open();
                    cmd.ExecuteNonQuery();
                }
            }
        }

        public long Save(UNSATISFIED_DEMAND_REASON obj)
        {
            // The document's root is XML, with the object's own element inside it.
            var xmlDocument = new XDocument(new XElement("XML", obj.ToXmlElement()));

            using (var conn = new SqlConnection(ConnectionString))
            {
                using (
                    var cmd = new SqlCommand("USP_UNSATISFIED_DEMAND_REASON_SAVE", conn)
                        {
                            CommandType = CommandType.StoredProcedure
                        })
                {
                    cmd.Parameters.AddWithValue("XML_DATA", xmlDocument.ToString());
                    var outputIdParam = new SqlParameter("ID_UNSATISFIED_DEMAND_REASON", SqlDbType.BigInt)
                        {
                            Direction = ParameterDirection.Output
                        };
                    cmd.Parameters.Add(outputIdParam);

                    conn.Open();
                    cmd.ExecuteNonQuery();

                    // When the procedure leaves the output as DBNull, the object's existing ID is
                    // returned, so an object with ID 15 that gets no new value yields 15.
                    return outputIdParam.Value == DBNull.Value
                               ? obj.ID_UNSATISFIED_DEMAND_REASON
                               : (long) outputIdParam.Value;
                }
            }
        }

        private UNSATISFIED_DEMAND_REASON ReadObject(SqlDataReader reader, ReasonOrdinal o)
        {
            // The ID column is looked up by name on every row, while the other columns use the
            // precomputed ordinals. The global ID and reason must not be NULL, because GetGuid and
            // GetString throw on NULL. A NULL deletion date becomes DateTime.MinValue.
            return new UNSATISFIED_DEMAND_REASON
                {
                    ID_UNSATISFIED_DEMAND_REASON = reader.GetInt64(reader.GetOrdinal("ID_UNSATISFIED_DEMAND_REASON")),
                    ID_UNSATISFIED_DEMAND_REASON_GLOBAL = reader.GetGuid(o.ID_UNSATISFIED_DEMAND_REASON_GLOBAL),
                    REASON = reader.GetString(o.REASON),
                    DATE_DELETED = reader.IsDBNull(o.DATE_DELETED) ? DateTime.MinValue : reader.GetDateTime(o.DATE_DELETED),
                };
        }
    }
}

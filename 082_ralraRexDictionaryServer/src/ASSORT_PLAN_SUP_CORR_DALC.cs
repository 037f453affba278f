/*
 * Runs the supplier price correction stored procedures over ADO.NET for the business layer. Each
 * method opens its own connection from the configured connection string and disposes it, with the
 * command and reader, on return. List and Load read the whole result into a DataTable and map its
 * rows to ASSORT_PLAN_SUP_CORR objects with SqlLoaderEx. Delete and Save only send parameters, and
 * Save returns the new id through an output parameter.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Collections;
using System.Data;
using ralraRex.Common;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData.Server;

namespace ralraRex.Dictionary.Server
    {
    public class ASSORT_PLAN_SUP_CORR_DALC : DALCBase
        {
        /// <summary>
        /// Passes the business object type and the table name, given twice, to the base class, then
        /// sets the mapper field inherited from that base.
        /// </summary>
        public ASSORT_PLAN_SUP_CORR_DALC()
            :base(typeof(ASSORT_PLAN_SUP_CORR), "ASSORTMENT_PLAN_SUPPLIER_CORRECTION", "ASSORTMENT_PLAN_SUPPLIER_CORRECTION")
            {
            mapper = new LowerMapper();
            }

        public IList List(string filter)
            {
                IList list = null;
                using(SqlConnection conn = new SqlConnection(ConfigSystem.Configuration.ConnectionString))
                {
                    conn.Open();   
                    using (SqlCommand cmd = new SqlCommand("PL_ASSORTMENT_PLAN_SUPPLIER_CORRECTION", conn))
                    {
                    cmd.CommandType = CommandType.StoredProcedure;
                    // If filter is null, AddWithValue stores a null value and ADO.NET leaves the
                    // parameter out of the call, so the procedure must supply its own default or
                    // fail.
                    cmd.Parameters.AddWithValue("FILTER", filter);
                    
                    using(SqlDataReader dr = cmd.ExecuteReader())
                        {
                        DataTable dt = new DataTable();
                        // Loading into a DataTable reads the full result set first, so the reader
                        // is finished before the loader maps anything.
                        dt.Load(dr);

                        // Rows are mapped as ASSORT_PLAN_SUP_CORR, so the returned list holds that
                        // type.
                        SqlLoaderEx<ASSORT_PLAN_SUP_CORR> loader = new SqlLoaderEx<ASSORT_PLAN_SUP_CORR>();
                        list = loader.GetList(dt);
                        }
                    }
                }
                return list;
            }

        public ASSORT_PLAN_SUP_CORR Load(long itemId)
            {
                using (SqlConnection connection = new SqlConnection(ConfigSystem.Configuration.ConnectionString))
                {
                    connection.Open();
                    using (SqlCommand cmd = new SqlCommand("USP_ASSORTMENT_PLAN_SUPPLIER_CORRECTION_LOAD", connection))
                    {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("ID_ASSORT_PLAN_SUP_CORR", itemId);

                    using (SqlDataReader dr = cmd.ExecuteReader())
                    {
                        DataTable dt = new DataTable();
                        dt.Load(dr);
                        SqlLoaderEx<ASSORT_PLAN_SUP_CORR> loader = new SqlLoaderEx<ASSORT_PLAN_SUP_CORR>();
                        IList list = loader.GetList(dt);
                        // With no row the method returns null; with several rows only the first is
                        // used, and the as-cast also yields null if the loader produced another
                        // type.
                        return list.Count > 0 ? (list[0] as ASSORT_PLAN_SUP_CORR) : null;

                    }
                    }
                }
            }

        public void Delete(long itemId, bool deleting)
            {
                using(SqlConnection connection = new SqlConnection(ConfigSystem.Configuration.ConnectionString))
                {
                    connection.Open();  
                    using (SqlCommand cmd = new SqlCommand("USP_ASSORTMENT_PLAN_SUPPLIER_CORRECTION_DEL", connection))
                    {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("ID_ASSORT_PLAN_SUP_CORR", itemId);
                    // The flag is passed through unchanged, and the procedure decides what it
                    // alters.
                    cmd.Parameters.AddWithValue("IS_DELETING", deleting);
                    cmd.ExecuteNonQuery(); 
                    }
                }
            }

        public long Save(long userId, ASSORT_PLAN_SUP_CORR item)
            {            
                using(SqlConnection connection = new SqlConnection(ConfigSystem.Configuration.ConnectionString))
                {
                    connection.Open();  
                    using (SqlCommand cmd = new SqlCommand("USP_ASSORTMENT_PLAN_SUPPLIER_CORRECTION_SAVE", connection))
                    {
                    cmd.CommandType = CommandType.StoredProcedure;
                    
                    cmd.Parameters.AddWithValue("userId", userId);
                    // The whole item travels as one XML string from ToXml, not as separate column
                    // parameters.
                    cmd.Parameters.AddWithValue("XML_DATA", item.ToXml());
                    SqlParameter outParameter = new SqlParameter("ID_ASSORT_PLAN_SUP_CORR", SqlDbType.BigInt);
                    outParameter.Direction = ParameterDirection.Output;
                    cmd.Parameters.Add(outParameter);
                    cmd.ExecuteNonQuery();
                    // The output value is unboxed directly, so a procedure that leaves it NULL
                    // makes this cast throw InvalidCastException instead of returning an id.
                    return (long)outParameter.Value;
                    }
                }
            }
        }
    }

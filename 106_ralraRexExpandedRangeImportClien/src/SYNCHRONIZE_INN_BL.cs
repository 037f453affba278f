/*
 * Pairs EXT_DCT_INN_ROW records (the outer objects) with SUBSTANCE records (the inner objects)
 * through stored procedures. The listing methods turn a null or blank filter into SQL NULL, let
 * SqlDataAdapter.Fill run the procedure, and map the first result table with a loader that is
 * created on first use. Bind and Unbind open a connection and run a text EXEC with BigInt ids. The
 * loaders and the data service are the only state held between calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ralraRex.ExpandedRangeImport.BusinessObjects;
using ralraRex.ExpandedRangeImport.Client.Interfases;
using ralraRex.MetaData.Server;
using ralraRex.ExpandedRangeImport.BusinessObjects.InnerBusinessObjects;

namespace ralraRex.ExpandedRangeImport.Client
{
    public class SYNCHRONIZE_INN_BL : ISynchronizeBusinessLogic
    {
        #region Fields

        /// <summary>
        /// Null until first read through LoaderExtDctInn or LoaderSubstance.
        /// </summary>
        private SqlLoaderEx<EXT_DCT_INN_ROW> _loaderExtDctInn;
        private SqlLoaderEx<SUBSTANCE> _loaderSubstance;
        private DataService_BL _dataService;

        #endregion //Fields

        #region Properties

        /// <summary>
        /// Lazily created on first access and then reused for every later call on this instance.
        /// </summary>
        private DataService_BL DataService
        {
            get { return _dataService ?? (_dataService = new DataService_BL()); }
        }
        private SqlLoaderEx<EXT_DCT_INN_ROW> LoaderExtDctInn
        {
            get { return _loaderExtDctInn ?? (_loaderExtDctInn = new SqlLoaderEx<EXT_DCT_INN_ROW>()); }
        }
        private SqlLoaderEx<SUBSTANCE> LoaderSubstance
        {
            get { return _loaderSubstance ?? (_loaderSubstance = new SqlLoaderEx<SUBSTANCE>()); }
        }

        #endregion Properties

        #region ISynchronizeBusinessLogic Members

        #region OuterObject

        /// <summary>
        /// Hands back the typed outer list as the non-generic IList the interface declares.
        /// </summary>
        public IList GetListOuterObjects(string filter)
        {
            return GetListExtDctInn(filter);
        }

        /// <summary>
        /// Passing "" takes the NULL branch below, so this overload is the same as calling it with
        /// null.
        /// </summary>
        public List<EXT_DCT_INN_ROW> GetListExtDctInn()
        {
            return GetListExtDctInn("");
        }

        public List<EXT_DCT_INN_ROW> GetListExtDctInn(string filter)
        {
            using (SqlConnection conn = new SqlConnection(DataService.ConnectionString))
            {
                using (SqlCommandEx cmd = new SqlCommandEx("USP_SYNCHRONIZE_EXT_DCT_INN_LIST", conn))
                {
                    // A whitespace-only or null filter becomes DBNull; any other filter is passed
                    // untrimmed, for example "  x" stays "  x".
                    if (filter != null && filter.Trim() != "")
                        cmd.AddParameterIn("@FILTER", SqlDbType.NVarChar, filter);
                    else
                        cmd.AddParameterIn("@FILTER", SqlDbType.NVarChar, DBNull.Value);
                    // No conn.Open is needed because Fill opens the closed connection and closes
                    // it again. CommandType must still be set before Fill runs.
                    SqlDataAdapter dap = new SqlDataAdapter(cmd.SqlCommand);
                    cmd.CommandType = CommandType.StoredProcedure;
                    DataSet ds = new DataSet();
                    dap.Fill(ds);

                    // Returns a fresh empty list when there is no table or no rows, so callers
                    // never get null.
                    return (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                               ? LoaderExtDctInn.GetList(ds.Tables[0])
                               : new List<EXT_DCT_INN_ROW>();
                }
            }
        }

        #endregion OuterObject

        #region InnerObject

        public IList GetListInnerObjects(string filter)
        {
            return GetListSubstance(filter);
        }

        public List<SUBSTANCE> GetListSubstance()
        {
            return GetListSubstance("");
        }

        /// <summary>
        /// Same filter handling and empty-result rule as GetListExtDctInn, but it runs the
        /// substance procedure.
        /// </summary>
        public List<SUBSTANCE> GetListSubstance(string filter)
        {
            using (SqlConnection conn = new SqlConnection(DataService.ConnectionString))
            {
                using (SqlCommandEx cmd = new SqlCommandEx("USP_SYNCHRONIZE_SUBSTANCE_LIST", conn))
                {
                    if (filter != null && filter.Trim() != "")
                        cmd.AddParameterIn("@FILTER", SqlDbType.NVarChar, filter);
                    else
                        cmd.AddParameterIn("@FILTER", SqlDbType.NVarChar, DBNull.Value);
                    SqlDataAdapter dap = new SqlDataAdapter(cmd.SqlCommand);
                    cmd.CommandType = CommandType.StoredProcedure;
                    DataSet ds = new DataSet();
                    dap.Fill(ds);

                    return (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                               ? LoaderSubstance.GetList(ds.Tables[0])
                               : new List<SUBSTANCE>();
                }
            }
        }

        #endregion InnerObject

        /// <summary>
        /// Opens its own connection and returns nothing; it does not read whether any row was
        /// bound.
        /// </summary>
        public void Bind(long outerId, long innerId)
        {
            using (SqlConnection conn = new SqlConnection(DataService.ConnectionString))
            {
                conn.Open();
                // The ids are bound to placeholders that EXEC passes by position, outer first and
                // inner second, so swapping them would swap the procedure's arguments.
                using (SqlCommandEx cmd = new SqlCommandEx("EXEC USP_SYNCHRONIZE_INN_BIND @OUTER_ID, @INNER_ID", conn))
                {
                    cmd.CommandType = CommandType.Text;
                    cmd.AddParameterIn("@OUTER_ID", SqlDbType.BigInt, outerId);
                    cmd.AddParameterIn("@INNER_ID", SqlDbType.BigInt, innerId);
                    cmd.ExecuteNonQuery();
                }
            }
        }
        public void Unbind(long outerId)
        {
            using (SqlConnection conn = new SqlConnection(DataService.ConnectionString))
            {
                conn.Open();
                // Unbinding needs only the outer id; the procedure gets no inner id.
                using (SqlCommandEx cmd = new SqlCommandEx("EXEC USP_SYNCHRONIZE_INN_UNBIND @OUTER_ID", conn))
                {
                    cmd.CommandType = CommandType.Text;
                    cmd.AddParameterIn("@OUTER_ID", SqlDbType.BigInt, outerId);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        #endregion ISynchronizeBusinessLogic Members
    }
}

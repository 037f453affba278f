/*
 * Pairs EXT_DCT_ATC_ROW records (the outer objects) with ATS_CLASSIFIER records (the inner
 * objects) through stored procedures. Both list methods send a text filter, turning a blank or
 * null filter into SQL NULL. They fill a DataSet and map its first table with a loader that is
 * created on first use. Bind and Unbind each open a connection and pass the ids as BigInt
 * parameters to a text EXEC statement. The loaders and the data service are kept between calls;
 * nothing else is.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ralraRex.ExpandedRangeImport.BusinessObjects;
using ralraRex.ExpandedRangeImport.BusinessObjects.InnerBusinessObjects;
using ralraRex.ExpandedRangeImport.Client.Interfases;
using ralraRex.MetaData.Server;

namespace ralraRex.ExpandedRangeImport.Client
{
    public class SYNCHRONIZE_ATC_BL : ISynchronizeBusinessLogic
    {
        #region Fields

        /// <summary>
        /// These fields stay null until first read through their properties below.
        /// </summary>
        private SqlLoaderEx<ATS_CLASSIFIER> _loaderAtsClassifier;
        private SqlLoaderEx<EXT_DCT_ATC_ROW> _loaderExtDctAtc;
        private DataService_BL _dataService;

        #endregion //Fields

        #region Properties

        /// <summary>
        /// Created on first access and kept for the life of this object; the methods read the
        /// property rather than the field.
        /// </summary>
        private DataService_BL DataService
        {
            get { return _dataService ?? (_dataService = new DataService_BL()); }
        }
        private SqlLoaderEx<ATS_CLASSIFIER> LoaderAtsClassifier
        {
            get { return _loaderAtsClassifier ?? (_loaderAtsClassifier = new SqlLoaderEx<ATS_CLASSIFIER>()); }
        }
        private SqlLoaderEx<EXT_DCT_ATC_ROW> LoaderExtDctAtc
        {
            get { return _loaderExtDctAtc ?? (_loaderExtDctAtc = new SqlLoaderEx<EXT_DCT_ATC_ROW>()); }
        }

        #endregion Properties

        #region ISynchronizeBusinessLogic Members

        #region InnerObject

        /// <summary>
        /// Returns the typed list through the non-generic IList that the interface requires;
        /// List&lt;T&gt; implements it.
        /// </summary>
        public IList GetListInnerObjects(string filter)
        {
            return GetListAtsClassifier(filter);
        }

        /// <summary>
        /// An empty string takes the NULL-filter branch, the same as passing null.
        /// </summary>
        public List<ATS_CLASSIFIER> GetListAtsClassifier()
        {
            return GetListAtsClassifier("");
        }

        public List<ATS_CLASSIFIER> GetListAtsClassifier(string filter)
        {
            using (SqlConnection conn = new SqlConnection(DataService.ConnectionString))
            {
                using (SqlCommandEx cmd = new SqlCommandEx("USP_SYNCHRONIZE_ATS_CLASSIFIER_LIST", conn))
                {
                    // The trim is used only for this check. A non-blank filter is sent as given,
                    // so " A " goes as " A ", while "   " or null goes as DBNull.
                    if (filter != null && filter.Trim() != "")
                        cmd.AddParameterIn("@FILTER", SqlDbType.NVarChar, filter);
                    else
                        cmd.AddParameterIn("@FILTER", SqlDbType.NVarChar, DBNull.Value);
                    // The connection is never opened here because SqlDataAdapter.Fill opens and
                    // closes it itself. CommandType is set after the adapter is built, but it must
                    // stay before Fill, which runs the command.
                    SqlDataAdapter dap = new SqlDataAdapter(cmd.SqlCommand);
                    cmd.CommandType = CommandType.StoredProcedure;
                    DataSet ds = new DataSet();
                    dap.Fill(ds);

                    // If there is no result set or no rows, an empty list is returned instead of
                    // calling the loader, so callers never receive null.
                    return (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                               ? LoaderAtsClassifier.GetList(ds.Tables[0])
                               : new List<ATS_CLASSIFIER>();
                }
            }
        }

        #endregion InnerObject

        #region OuterObject

        public IList GetListOuterObjects(string filter)
        {
            return GetListExtDctAtc(filter);
        }

        public List<EXT_DCT_ATC_ROW> GetListExtDctAtc()
        {
            return GetListExtDctAtc("");
        }

        /// <summary>
        /// Follows the same filter and empty-result rules as GetListAtsClassifier, but runs the
        /// outer-object procedure.
        /// </summary>
        public List<EXT_DCT_ATC_ROW> GetListExtDctAtc(string filter)
        {
            using (SqlConnection conn = new SqlConnection(DataService.ConnectionString))
            {
                using (SqlCommandEx cmd = new SqlCommandEx("USP_SYNCHRONIZE_EXT_DCT_ATC_LIST", conn))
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
                               ? LoaderExtDctAtc.GetList(ds.Tables[0])
                               : new List<EXT_DCT_ATC_ROW>();
                }
            }
        }

        #endregion OuterObject

        public void Bind(long outerId, long innerId)
        {
            using (SqlConnection conn = new SqlConnection(DataService.ConnectionString))
            {
                conn.Open();
                // The parameters are passed to EXEC by position: the outer id first, the inner id
                // second. These placeholders must stay in the procedure's parameter order.
                using (SqlCommandEx cmd = new SqlCommandEx("EXEC USP_SYNCHRONIZE_ATC_BIND @OUTER_ID, @INNER_ID", conn))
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
                // Only the outer id is sent; no inner id is needed to unbind.
                using (SqlCommandEx cmd = new SqlCommandEx("EXEC USP_SYNCHRONIZE_ATC_UNBIND @OUTER_ID", conn))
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

/*
 * Runs the template stored procedures against SQL Server. Every method follows the same order: get
 * a command from DbProvider, open its connection, add parameters, mark the command as a stored
 * procedure, execute it, and close the connection in finally. The methods differ in how they
 * report failure. Some swallow errors and return null or false, while others let the exception
 * reach TEMPLATE_BL, which logs it.
 */
namespace ralraRex.Server.Core.Template
{
    using System.Data;
    using System.Data.SqlClient;

    using ralraRex.BusinessObjects.Documents.Template;
    using ralraRex.Common;

    public class TEMPLATE_DALC : DALCBase
    {
        /// <summary>
        /// The base class receives the TEMPLATE type together with two names, and a mapper is set
        /// straight after.
        /// </summary>
        public TEMPLATE_DALC() : base(typeof(TEMPLATE), "TEMPLATE", "MV_TEMPLATE")
        {
            mapper = new GoodMapper();
        }

        #region Внутренние методы

        public DataSet GetTemplatesByTableDataId(long tableDataId)
        {
            // The cast requires DbProvider to return a SqlCommand, or an InvalidCastException is
            // thrown before any connection is opened.
            SqlCommand cmd = (SqlCommand)DbProvider.GetCommand("USP_GET_TEMPLATES_BY_TABLE_DATA_ID");

            // The connection is opened before the try, so if opening fails, the finally block
            // never runs and the connection is not closed.
            DbProvider.OpenConnection(cmd.Connection);
            try
            {
                DalcUtils.AddParameterIn(cmd, "@tableDataId", SqlDbType.BigInt, tableDataId);

                cmd.CommandType = CommandType.StoredProcedure;
                
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                DataSet ds = new DataSet();
                
                try 
                {
                    // Only the fill is guarded. A failure here yields null, while errors in adding
                    // parameters still propagate.
                    da.Fill(ds);
                }
                catch 
                {
                    ds = null;
                }

                return ds; 
            }
            finally
            {
                DbProvider.CloseConnection(cmd.Connection);
            }
        }
        
        public DataSet LoadTemplate (long templateId)
        {
            SqlCommand cmd = (SqlCommand)DbProvider.GetCommand("USP_TEMPLATE_LOAD");

            DbProvider.OpenConnection(cmd.Connection);
            try
            {
                DalcUtils.AddParameterIn(cmd, "@templateId", SqlDbType.BigInt, templateId);

                cmd.CommandType = CommandType.StoredProcedure;
                
                DataSet ds = new DataSet();
                SqlDataAdapter da = new SqlDataAdapter(cmd);

                try 
                {
                    // Same pattern as above: a failed fill returns null, and TEMPLATE_BL's null
                    // check handles it.
                    da.Fill(ds);
                }
                catch 
                {
                    ds = null;
                }

                return ds; 
            }
            finally
            {
                DbProvider.CloseConnection(cmd.Connection);
            }
        }

        public long SaveTemplate (long templateId, long tableDataId, string name, string xml)
        {
            SqlCommand cmd = (SqlCommand)DbProvider.GetCommand("USP_TEMPLATE_SAVE");

            DbProvider.OpenConnection(cmd.Connection);
            try
            {
                // An input-output BigInt parameter of size 8. The given id is sent in, and the
                // procedure can write an id back into it.
                DalcUtils.AddParameterIO(cmd, "@templateId", SqlDbType.BigInt, 8, templateId);
                DalcUtils.AddParameterIn(cmd, "@tableDataId", SqlDbType.BigInt, tableDataId);
                DalcUtils.AddParameterIn(cmd, "@name", SqlDbType.VarChar, name);
                DalcUtils.AddParameterIn(cmd, "@xml", SqlDbType.Text, xml);
                
                cmd.CommandType = CommandType.StoredProcedure;
                   
                // No catch in this method: procedure errors propagate to TEMPLATE_BL, which logs
                // them and returns -1. The connection is still closed in finally.
                cmd.ExecuteNonQuery();

                // Returns whatever the procedure left in the parameter. A DBNull there makes the
                // long cast throw InvalidCastException.
                templateId = (long)cmd.Parameters["@templateId"].Value;
                
                return templateId; 
            }
            finally
            {
                DbProvider.CloseConnection(cmd.Connection);
            }
        }

        public void DeleteTemplate(long templateId)
        {
            SqlCommand cmd = (SqlCommand)DbProvider.GetCommand("USP_TEMPLATE_DELETE");

            DbProvider.OpenConnection(cmd.Connection);
            try
            {
                DalcUtils.AddParameterIn(cmd, "@templateId", SqlDbType.BigInt, templateId);

                cmd.CommandType = CommandType.StoredProcedure;
                   
                // Any error propagates; TEMPLATE_BL converts it into false.
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DbProvider.CloseConnection(cmd.Connection);
            }           
        }

        public void SetDefaultTemplate(long templateId)
        {
            SqlCommand cmd = (SqlCommand)DbProvider.GetCommand("USP_TEMPLATE_SET_DEFAULT");

            DbProvider.OpenConnection(cmd.Connection);
            try
            {
                DalcUtils.AddParameterIn(cmd, "@templateId", SqlDbType.BigInt, templateId);

                cmd.CommandType = CommandType.StoredProcedure;
                   
                // As in DeleteTemplate, errors propagate to TEMPLATE_BL, which logs them and
                // returns false.
                cmd.ExecuteNonQuery();
            }
            finally
            {
                DbProvider.CloseConnection(cmd.Connection);
            }           
        }

        public DataSet GetDefaultTemplate(long tableDataId)
        {
            SqlCommand cmd = (SqlCommand)DbProvider.GetCommand("USP_TEMPLATE_GET_DEFAULT");

            DbProvider.OpenConnection(cmd.Connection);
            try
            {
                DalcUtils.AddParameterIn(cmd, "@tableDataId", SqlDbType.BigInt, tableDataId);

                cmd.CommandType = CommandType.StoredProcedure;
                   
                DataSet data = new DataSet();
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                
                // Unlike the earlier loaders, the catch covers the whole body, so any failure,
                // including in parameter setup, returns null without logging here.
                da.Fill(data);

                return data;
            }
            catch 
            {
                return null;
            }
            finally
            {
                DbProvider.CloseConnection(cmd.Connection);
            }
        }

        public DataSet GetTemplateByName(long tableDataId, string name)
        {
            SqlCommand cmd = (SqlCommand)DbProvider.GetCommand("USP_GET_TEMPLATE_BY_NAME");

            DbProvider.OpenConnection(cmd.Connection);
            try
            {
                DalcUtils.AddParameterIn(cmd, "@tableDataId", SqlDbType.BigInt, tableDataId);
                DalcUtils.AddParameterIn(cmd, "@name", SqlDbType.VarChar, name);

                cmd.CommandType = CommandType.StoredProcedure;
                   
                DataSet data = new DataSet();
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                
                // A name with no match still returns a DataSet, possibly with an empty table; null
                // comes back only on an exception.
                da.Fill(data);

                return data;
            }
            catch 
            {
                return null;
            }
            finally
            {
                DbProvider.CloseConnection(cmd.Connection);
            }
        }

        public bool CheckName(long tableDataId, string name)
        {
            SqlCommand cmd = (SqlCommand)DbProvider.GetCommand("USP_TEMPLATE_CHECK_NAME");

            DbProvider.OpenConnection(cmd.Connection);
            try
            {
                DalcUtils.AddParameterIn(cmd, "@tableDataId", SqlDbType.BigInt, tableDataId);
                DalcUtils.AddParameterIn(cmd, "@name", SqlDbType.VarChar, name);

                cmd.CommandType = CommandType.StoredProcedure;
                
                // The scalar is parsed through its string form. A null result or non-numeric text
                // throws, and the catch returns false. The name counts as available only when the
                // count is 0; a count of 2, for example, gives false.
                int cnt = int.Parse(cmd.ExecuteScalar().ToString());
                return cnt == 0;
            }
            catch 
            {
                return false;
            }
            finally 
            {
                DbProvider.CloseConnection(cmd.Connection);
            }
        }

        #endregion
    }
}

/*
 * Reads and writes work-period settings on SQL Server and checks whether an operation is allowed
 * for a given modifier and date. Reads go through DataService_BL.Execute, which returns a DataSet.
 * Saving and the check open their own SqlConnection from the same connection string and dispose it
 * with using blocks. The calls need no particular order, and the only state they share is the
 * DataService_BL created in the constructor.
 */
using System;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using System.Collections.Generic;
using ralraRex.Dictionary.Client.WorkPeriod.Validation;
using System.Data.SqlClient;
using System.Data.SqlTypes;

namespace ralraRex.Dictionary.Client.WorkPeriod
{
    public class WorkPeriodSecurity_BL
    {
        private readonly DataService_BL _bl;

        public WorkPeriodSecurity_BL() 
        {
            _bl = new DataService_BL();
        }

        /// <summary>
        /// Returns the open period only when the procedure yields exactly one row; zero rows or
        /// several rows both give null, so callers must handle null.
        /// </summary>
        public WorkPeriod GetOpenPeriod()
        {
            var ds = _bl.Execute("exec WORK_PERIOD_GET_OPEN");
            var sqlLoader = new SqlLoader<WorkPeriod>();
            var list = sqlLoader.GetList(ds.Tables[0]);
            if (list.Count != 1)
            {
                return null;
            }

            return list[0];
        }

        /// <summary>
        /// Expects two result sets: the first holds the close lag and the replication flag, and the
        /// second holds the role permission rows.
        /// </summary>
        public WorkPeriodRolePermissionList LoadRolesPermissions()
        {
            var ds = _bl.Execute("EXEC WORK_PERIOD_PERMISSIONS_LOAD");

            var list = new WorkPeriodRolePermissionList();

            // Settings are read only when the first set has exactly one row; otherwise they keep
            // the defaults of a new WorkPeriodRolePermissionList.
            if (ds.Tables[0].Rows.Count == 1)
            {
                list.SOFT_PERIOD_CLOSE_LAG = (int) ds.Tables[0].Rows[0][0];
                list.FOR_REPLICATION = (bool) ds.Tables[0].Rows[0][1];
            }

            var loader = new SqlLoader<WorkPeriodRolePermission>();
            list.Items.AddRange(loader.GetList(ds.Tables[1]));

            return list;
        }

        /// <summary>
        /// Only roles with HAS_PERMISSION set and a non-empty ID_ROLE go into the XML, so unchecked
        /// or unsaved roles are dropped. When no role is selected, an XML root with no role entries
        /// is still sent along with the lag and the replication flag.
        /// </summary>
        public void SaveRolePermissions(WorkPeriodRolePermissionList list)
        {
            var xmlDocument = new System.Xml.XmlDocument();
            var xmlTable = Utils.AddNode(xmlDocument, "XML");
            foreach (var role in list.Items)
                if (role.HAS_PERMISSION && role.ID_ROLE != Guid.Empty)
                    Utils.AddNode(xmlTable, "ID_ROLE", role.ID_ROLE);

            using (var conn = new SqlConnection(_bl.ConnectionString))
            using (var cmd = new SqlCommandEx("WORK_PERIOD_PERMISSIONS_SAVE", conn)
            {
                Parameters =
                                               {
                                                   new SqlParameter("@XMLDATA", System.Data.SqlDbType.NText){
                                                       Value = xmlDocument.InnerXml
                                                   },
                                                   new SqlParameter("@SOFT_PERIOD_CLOSE_LAG", System.Data.SqlDbType.Int){
                                                       Value = list.SOFT_PERIOD_CLOSE_LAG
                                                   },
                                                   new SqlParameter("@FOR_REPLICATION", System.Data.SqlDbType.Bit){
                                                       Value = list.FOR_REPLICATION
                                                   }
                                               },
                CommandType = System.Data.CommandType.StoredProcedure
            })
            {
                conn.Open();
                cmd.ExecuteNonQuery();
            }
        }
        /// <summary>
        /// Runs the server check with the modifier and the operation date. Success returns
        /// String.Empty, and a SqlException raised by the procedure is returned as its message
        /// instead of being thrown.
        /// </summary>
        public string Validate(IWorkPeriodValidatable validatable)
        {
            using (var connection = new SqlConnection(_bl.ConnectionString))
            using (var command = new SqlCommandEx("work_period_chk_soft_params", connection))
            {
                command.CommandType = System.Data.CommandType.StoredProcedure;
                var idModifier = (object) DBNull.Value;
                if((validatable != null ) && (validatable.IdModifier != Guid.Empty))
                    idModifier = validatable.IdModifier;
                command.Parameters.Add(new SqlParameter("@ID_MODIFIER", System.Data.SqlDbType.UniqueIdentifier)).Value = idModifier;
                var dateOp = (object) DBNull.Value;
                // Dates outside the SQL DateTime range, such as default(DateTime), are sent as
                // NULL because SqlDbType.DateTime cannot hold them.
                if((validatable != null) && (validatable.DateOp > SqlDateTime.MinValue.Value && validatable.DateOp < SqlDateTime.MaxValue.Value))
                    dateOp = validatable.DateOp;
                command.Parameters.Add(new SqlParameter("@DATE_OP", System.Data.SqlDbType.DateTime)).Value = dateOp;
                // Open sits outside the try, so a connection failure propagates as an exception
                // rather than coming back as a message.
                connection.Open();
                try
                {
                    command.ExecuteNonQuery();
                    return String.Empty;
                }
                catch (SqlException e)
                {
                    return e.Message;
                }
            }
        }
    }
}

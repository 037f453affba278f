/*
 * Writes a link between an EGK id and a drug name by calling the USP_EGK_TO_COD_INSERT_UPDATE
 * stored procedure. The command is taken from the DbProvider, its connection is opened before
 * parameters are added, and it is closed in finally whether the call succeeds or throws.
 * Exceptions are rethrown unchanged.
 */
using System;

namespace ralraRex.Export.PharmReferenceExport.BusinessLogic
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using ralraRex.Export.PharmReferenceExport.BusinessObjects;
    using ralraRex.Common;

    public class EGK_TO_COD_DALC : ralraRex.Common.DALCBase
    {
        public EGK_TO_COD_DALC()
            : base(typeof(EGK_TO_COD), "EGK_TO_COD", "EGK_TO_COD")
        {
            mapper = new ralraRex.Common.DALCBase.GoodMapper();
        }

        /// <summary>
        /// Добавить или обновить связь ЕГК с наименованием препарата
        /// </summary>
        /// <param name="egkToCod">Связь ЕГК с наименованием препарата</param>
        public void InsertUpdate(EGK_TO_COD egkToCod)
        {
            SqlCommand addCmd = (SqlCommand)this.DbProvider.GetCommand("USP_EGK_TO_COD_INSERT_UPDATE");
            // Opened before the try, so if opening fails the finally block does not run a close.
            this.DbProvider.OpenConnection(addCmd.Connection);
            try
            {
                DalcUtils.AddParameterIn(addCmd, "@ID_EGK", SqlDbType.BigInt, egkToCod.ID_EGK);
                DalcUtils.AddParameterIn(addCmd, "@DRUG_NAME", SqlDbType.VarChar, egkToCod.DRUG_NAME);
                // Without StoredProcedure the name would be sent as plain SQL text and the
                // parameters would not bind to the procedure.
                addCmd.CommandType = CommandType.StoredProcedure;
                addCmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            { ex.ToString(); throw; }
            finally
            {
                // Runs after success or a rethrown exception, so the connection is released either
                // way.
                this.DbProvider.CloseConnection(addCmd.Connection);
            }
        }
    }
}

/*
 * Asks the USP_MNEMOCODE_GEN procedure for a mnemocode for a named object and returns it as a
 * string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ralraRex.Common;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Server
{
    public class MNEMOCODE_DALC
    {
        public string GetMnemocode(string pObjectName)
        {
            var xParam = String.Empty;
            using (SqlConnection conn = new SqlConnection(ralraRex.Common.ConfigSystem.Configuration.ConnectionString))
            {
                conn.Open();


                SqlCommand command = new SqlCommand("USP_MNEMOCODE_GEN", conn);
                // @mnemocode is an input-output VarChar of size 50 seeded with an empty string. If
                // the procedure leaves it as DBNull, the method returns that empty string.
                DalcUtils.AddParameterIO(command, "@mnemocode", SqlDbType.VarChar, 50, xParam);
                command.Parameters.Add("@obj_name", SqlDbType.VarChar).Value = pObjectName;

                command.CommandType = CommandType.StoredProcedure;
                command.ExecuteNonQuery();
                if (command.Parameters["@mnemocode"].Value != System.DBNull.Value)
                    xParam = (String)command.Parameters["@mnemocode"].Value;
            }
            return xParam;
        }
    }
}

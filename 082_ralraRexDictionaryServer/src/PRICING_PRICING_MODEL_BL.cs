/*
 * Business logic for pricing-model records. Its one query, ExistConditions, asks the database
 * function fn_pricing_exist_conditions whether a mnemocode is already in use, passing the row id
 * along, and reads the answer from a bit output parameter. mainDALC exposes the pricing-model DALC
 * to the base class.
 */
using System;
using System.Data.SqlClient;
using System.Data;

using ralraRex.Common;
using ralraRex.Common.ContextBound;
using ralraRex.MetaData.Client;
using ralraRex.Interfaces;

using ralraRex.MetaData.Server;
using ralraRex.Dictionary.BusinessObjects;

namespace ralraRex.Dictionary.Server
{
    public class PRICING_PRICING_MODEL_BL : BusinessLogicBase
    {
        private PRICING_PRICING_MODEL_DALC dalc = new PRICING_PRICING_MODEL_DALC();

        public PRICING_PRICING_MODEL_BL()
        {
            dalc = new PRICING_PRICING_MODEL_DALC();
        }

        public override DALCBase mainDALC
        {
            get { return dalc; }
        }

        // <summary>
        // Проверка используется ли уже алиас в схемах ценообразования
        // </summary>
        // <param name="mnemocode">Алиас</param>
        // <param name="rowId">ID записи</param>
        // <returns></returns>
        public bool ExistConditions(string mnemocode, long rowId)
        {
            using (SqlConnection conn = new SqlConnection(ConfigSystem.Configuration.ConnectionString))
            {
                // The function is called inside a SET statement, so its result comes back only
                // through the @res output parameter and not as a result set.
                SqlCommand cmd = new SqlCommand("SET @res = dbo.fn_pricing_exist_conditions(@mnemocode, @rowId)", conn);
                cmd.Parameters.Add(new SqlParameter("@mnemocode", mnemocode));
                cmd.Parameters.Add(new SqlParameter("@rowId", rowId));

                SqlParameter returnValue = new SqlParameter("@res", SqlDbType.Bit);
                returnValue.Direction = ParameterDirection.Output;
                cmd.Parameters.Add(returnValue);

                // The connection is opened only after the command and all three parameters are
                // built.
                conn.Open();

                try
                {
                    cmd.ExecuteNonQuery();
                    // A NULL result from the function would leave DBNull in @res, and this bool
                    // cast would throw.
                    return (bool)returnValue.Value;
                }
                catch (Exception ex)
                {
                    conn.Close();
                    throw ex;
                }
            }
        }
    }
}

/*
 * Business logic for price calculation entry formulas. It exposes its data access object for the
 * base class's generic operations. It stores a byte array in a calculation schema row, and it
 * lists distinct entry formulas through a stored procedure.
 */
using System.Collections.Generic;
using ralraRex.Common;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.Common.ConfigSystem;
using ralraRex.MetaData.Server;
using System.Data.SqlClient;
using System.Data;

namespace ralraRex.Pricing.Server
{
    public class PRICING_PRICE_CALC_ENTRY_FORMULA_BL : BusinessLogicBase
    {
        /// <summary>
        /// The base class performs its generic operations through this data access object.
        /// </summary>
        public override DALCBase mainDALC
        {
            get { return dalc; }
        }

        private PRICING_PRICE_CALC_ENTRY_FORMULA_DALC dalc
            = new PRICING_PRICE_CALC_ENTRY_FORMULA_DALC();


        /// <summary>
        /// Writes b into calc_assembly of the schema row whose id is schema. If no row matches,
        /// nothing is updated and no error is raised.
        /// </summary>
        public void UpdateCalculationSequence(byte[] b, long schema)
        {

            DataService_BL bl = new DataService_BL();

            using (SqlConnection conn = new SqlConnection(bl.ConnectionString))
            {
                SqlCommand cmd = new SqlCommand("update pricing_price_calc_schema set calc_assembly=@asm where id_pricing_price_calc_schema=@id", conn);

                cmd.Parameters.Add(new SqlParameter("@asm", SqlDbType.Image)).Value = b;
                cmd.Parameters.Add(new SqlParameter("@id", SqlDbType.BigInt)).Value = schema;

                try
                {
                    conn.Open();
                    cmd.ExecuteNonQuery();
                    conn.Close();
                }
                catch (SqlException ex)
                {
                    conn.Close();
                    throw ex;
                }
            }

        }

        /// <summary>
        /// Returns an empty list, not null, when the procedure yields no result set.
        /// </summary>
        public List<PRICING_PRICE_CALC_ENTRY_FORMULA> GetEntryFormulaList()
        {
            List<PRICING_PRICE_CALC_ENTRY_FORMULA> l = new List<PRICING_PRICE_CALC_ENTRY_FORMULA> ();

            DataService_BL bl = new DataService_BL();

            DataSet ds = bl.Execute("EXEC USP_PRICING_GET_ENTRY_FORMULA_DISTINCT_LIST");
            if (ds.Tables.Count > 0)
            {
                SqlLoader<PRICING_PRICE_CALC_ENTRY_FORMULA> l2 = new SqlLoader<PRICING_PRICE_CALC_ENTRY_FORMULA>();
                l = l2.GetList(ds.Tables[0]);
            }

            return l;
        }
    }
}

/*
 * Gets the supplier price coefficient for one goods item from the database function
 * FN_GET_PercentPriceSup_OnStabilityCorridor, evaluated at the server's current time and with no
 * store. Each call opens its own connection from DataService_BL's connection string and disposes
 * both the connection and the command.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ralraRex.MetaData.Server;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.Pricing.Compilation
{
  /// <summary>
  /// Коэффициент цены поставщика, приводящий цену в рамки коридора "стабильности"
  /// (функция базы FN_GET_PercentPriceSup_OnStabilityCorridor; склад не задан).
  /// </summary>
  public static class PriceSalOnStabilityCorridor
  {
    /// <returns>null, если функция вернула NULL</returns>
    public static decimal? GePercentPriceSup(long idGoods, decimal priceSup)
    {
      using (SqlConnection conn = new SqlConnection(new DataService_BL().ConnectionString))
      {
        conn.Open();
        using (SqlCommand cmd = new SqlCommand("SELECT dbo.FN_GET_PercentPriceSup_OnStabilityCorridor(getdate(), @ID_GOODS, @PRICE_SUP, @ID_STORE)", conn))
        {
          cmd.Parameters.Add(new SqlParameter("@ID_GOODS", SqlDbType.BigInt)).Value = idGoods;
          cmd.Parameters.Add(new SqlParameter("@PRICE_SUP", SqlDbType.Money)).Value = priceSup;
          // The store is sent as SQL NULL rather than left out, because the function takes all
          // four arguments.
          cmd.Parameters.Add(new SqlParameter("@ID_STORE", SqlDbType.BigInt)).Value = DBNull.Value;
          object retVal = cmd.ExecuteScalar();
          // ExecuteScalar gives null when there is no row and DBNull when the function returns SQL
          // NULL; both become null here.
          if (retVal == null || retVal == DBNull.Value)
            return null;
          return Utils.GetDecimal(retVal);
        }
      }
    }
  }
}

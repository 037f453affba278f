using System;
using System.Data.SqlClient;
using ralraRex.MetaData.Server;

namespace ralraRex.Dictionary.Client.Controls
{
  /// <summary>
  /// Чтение из базы сведений о кодах маркировки для поля ввода штрих-кода.
  /// </summary>
  public static class DBTools
  {
    /// <summary>
    /// Состояние КИЗ в учетной системе (столбец KIZ.STATE).
    /// </summary>
    public enum KizStatus
    {
      /// <summary>КИЗ нет в базе (или он удален), либо состояние не задано или не известно.</summary>
      None,
      /// <summary>PROC - КИЗ проведен.</summary>
      Processed,
      /// <summary>PART - КИЗ проведен частично (вскрытая упаковка).</summary>
      Partial,
      /// <summary>HOLD - КИЗ задержан до подтверждения.</summary>
      Hold,
      /// <summary>RETURN_DEFECT - КИЗ помечен возвращенным недоброкачественным товаром.</summary>
      MarkedReturnsDefectiveGoods
    }

    /// <summary>
    /// Состояние неудаленного КИЗ с кодом <paramref name="gtinSgtin"/> (GTIN+SGTIN).
    /// </summary>
    public static KizStatus GetKizStatus(string gtinSgtin)
    {
      if (string.IsNullOrWhiteSpace(gtinSgtin))
        return KizStatus.None;
      using (SqlConnection connection = new SqlConnection(new DataService_BL().ConnectionString))
      {
        using (SqlCommand command = new SqlCommand("SELECT TOP 1 STATE FROM KIZ(NOLOCK) WHERE DELETED IS NULL AND GTIN_SGTIN = @GTIN_SGTIN", connection))
        {
          command.Parameters.AddWithValue("@GTIN_SGTIN", gtinSgtin);
          connection.Open();
          object state = command.ExecuteScalar();
          return state == null || state == DBNull.Value ? KizStatus.None : ToKizStatus(state.ToString());
        }
      }
    }

    /// <summary>
    /// Состояние по коду, хранимому в KIZ.STATE (без учета регистра и пробелов по краям).
    /// </summary>
    private static KizStatus ToKizStatus(string state)
    {
      switch ((state ?? string.Empty).Trim().ToUpperInvariant())
      {
        case "PROC":
          return KizStatus.Processed;
        case "PART":
          return KizStatus.Partial;
        case "HOLD":
          return KizStatus.Hold;
        case "RETURN_DEFECT":
          return KizStatus.MarkedReturnsDefectiveGoods;
        default:
          return KizStatus.None;
      }
    }
  }
}

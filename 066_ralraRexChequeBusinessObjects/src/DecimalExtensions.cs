using ralraRex.MetaData.Core;

namespace ralraRex.Cheque.BusinessObjects
{
    /// <summary>
    /// Округление сумм позиций чека так, как их округляет SQL Server (decimal, 2 знака).
    /// </summary>
    public static class DecimalExtensions
    {
        public static decimal RoundSqlDecimal2(this decimal value)
        {
            return Utils.RoundSqlDecimal2(value);
        }
    }
}

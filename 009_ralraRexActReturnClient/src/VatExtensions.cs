using System;

namespace ralraRex.ActReturn.Client
{
    /// <summary>
    /// НДС цены по ставке в процентах, до копеек: CalcVat - налог сверху цены без НДС (100 при 10%
    /// даёт 10), ExtractVat - налог, входящий в цену с НДС (110 при 10% даёт 10).
    /// </summary>
    public static class VatExtensions
    {
        public static decimal CalcVat(this decimal price, decimal vatRate)
        {
            return Math.Round(price * vatRate / 100m, 2, MidpointRounding.AwayFromZero);
        }

        public static decimal ExtractVat(this decimal priceVat, decimal vatRate)
        {
            return Math.Round(priceVat * vatRate / (100m + vatRate), 2, MidpointRounding.AwayFromZero);
        }
    }
}

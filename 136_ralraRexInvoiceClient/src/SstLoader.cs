namespace ralraRex.Invoice.Client
{
    /// <summary>
    /// Общие процедуры загрузчиков накладных из файлов (XmlLoader, GardeliaLoader).
    /// </summary>
    public static class SstLoader
    {
        /// <summary>
        /// Согласует цену (сумму) без НДС, НДС и цену (сумму) с НДС: недостающие (нулевые) значения
        /// вычисляются из заданных. Ставка НДС в процентах; -1 — ставка неизвестна, тогда значения
        /// вычисляются только друг из друга. Заданные значения не меняются.
        /// </summary>
        public static void CheckPrice(ref decimal priceWithoutVat, ref decimal vat, ref decimal priceWithVat, decimal vatRate)
        {
            if (vatRate >= 0)
            {
                if (priceWithoutVat == 0 && priceWithVat != 0)
                    priceWithoutVat = System.Math.Round(priceWithVat * 100 / (100 + vatRate), 2);
                else if (priceWithVat == 0 && priceWithoutVat != 0)
                    priceWithVat = System.Math.Round(priceWithoutVat * (100 + vatRate) / 100, 2);
            }
            else
            {
                if (priceWithVat == 0 && priceWithoutVat != 0 && vat != 0)
                    priceWithVat = priceWithoutVat + vat;
                else if (priceWithoutVat == 0 && priceWithVat != 0 && vat != 0)
                    priceWithoutVat = priceWithVat - vat;
            }

            if (vat == 0 && priceWithVat != 0 && priceWithoutVat != 0)
                vat = priceWithVat - priceWithoutVat;
        }
    }
}

namespace ralraRex.Dictionary.Client.ImportMarketContractExcel.Models
{
    /// <summary>
    /// Плановое значение по товару из строки файла (значение ячейки как строка).
    /// </summary>
    public class PlannedValue
    {
        public string GoodCode { get; set; }

        public string Value { get; set; }
    }
}

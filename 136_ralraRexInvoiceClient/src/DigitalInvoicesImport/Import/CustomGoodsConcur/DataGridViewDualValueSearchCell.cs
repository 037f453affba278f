namespace ralraRex.Invoice.Client.DigitalInvoicesImport.Import.CustomGoodsConcur
{
    /// <summary>
    /// Двойная ячейка текстовых полей (код, штрих-код, наименование, производитель, страна), по
    /// которым ищется товар: значение поставщика и значение найденного товара справочника.
    /// </summary>
    public class DataGridViewDualValueSearchCell : DataGridViewDualValueCell
    {
        public DataGridViewDualValueSearchCell()
        {
        }

        public DataGridViewDualValueSearchCell(string secondValueMember)
            : base(secondValueMember)
        {
        }
    }
}

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Ставка НДС, которую кассир выбирает для авансового чека (справочник TAX_TYPE).
    /// </summary>
    public class TaxType
    {
        public string Name { get; set; }

        public decimal Tax_Rate { get; set; }
    }
}

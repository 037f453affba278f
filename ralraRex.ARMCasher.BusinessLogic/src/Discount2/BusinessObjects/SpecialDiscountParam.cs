namespace ralraRex.Discount2.BusinessObjects
{
    /// <summary>
    /// Особый параметр скидки по карте: значение, которое запрашивается у кассира (NAME — что
    /// запрашивается) или задаётся программой лояльности (сумма скидки, число бонусов).
    /// </summary>
    public class SpecialDiscountParam
    {
        /// <summary>Что запрашивается у кассира.</summary>
        public string NAME { get; set; }

        /// <summary>Значение (null — не задано).</summary>
        public SpecialDiscountParamValue Value { get; set; }

        /// <summary>Значение числом (null — не задано).</summary>
        public decimal? DecimalValue
        {
            get { return Value == null ? (decimal?)null : Value.ToDecimal(); }
        }

        /// <summary>Параметр не задан (нет ни запроса, ни значения).</summary>
        public bool IsEmpty
        {
            get { return string.IsNullOrEmpty(NAME) && Value == null; }
        }
    }

    /// <summary>Значение особого параметра скидки.</summary>
    public abstract class SpecialDiscountParamValue
    {
        public abstract decimal ToDecimal();
    }

    /// <summary>Целое значение (например, число бонусов).</summary>
    public class SpecialDiscountParamInt : SpecialDiscountParamValue
    {
        public int Value { get; set; }

        public override decimal ToDecimal()
        {
            return Value;
        }
    }

    /// <summary>Денежное значение (например, сумма скидки программы лояльности).</summary>
    public class SpecialDiscountParamDecimal : SpecialDiscountParamValue
    {
        public decimal Value { get; set; }

        public override decimal ToDecimal()
        {
            return Value;
        }
    }
}

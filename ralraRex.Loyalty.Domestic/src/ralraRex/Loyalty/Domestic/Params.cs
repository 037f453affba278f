namespace ralraRex.Loyalty.Domestic
{
    /// <summary>
    /// Параметры собственной программы лояльности.
    /// </summary>
    public class Params
    {
        /// <summary>
        /// Скидка баллами проводится как предоплата, а не как скидка на позиции чека.
        /// </summary>
        public bool ApplyDiscountAsPrepayment { get; set; }
    }
}

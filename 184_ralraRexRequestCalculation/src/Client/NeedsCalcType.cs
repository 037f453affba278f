namespace ralraRex.Request.Calculation.Client
{
    /// <summary>
    /// Способ расчёта потребности.
    /// </summary>
    public enum NeedsCalcType
    {
        NoRemain,
        MinQtyRemain
    }
}

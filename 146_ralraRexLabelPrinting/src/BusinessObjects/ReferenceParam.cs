namespace ralraRex.LabelPrinting.BusinessObjects
{
    /// <summary>
    /// A parameter that refers to another value of the item instead of a constant.
    /// </summary>
    public enum ReferenceParam
    {
        NewPrice
    }
}

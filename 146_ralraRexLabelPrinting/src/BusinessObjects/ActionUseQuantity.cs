namespace ralraRex.LabelPrinting.BusinessObjects
{
    /// <summary>
    /// Which of the item's quantities an action prints with.
    /// </summary>
    public enum ActionUseQuantity
    {
        Label,
        Price,
        Stel
    }
}

namespace ralraRex.BusinessObjects
{
    public enum CheckAmountActionType
    {
        Process = 0,
        Save = 1,
        SetSign = 2,
        /// <summary>
        /// Отметка "Товар в пути" в приходной накладной (136, InvoiceForm).
        /// </summary>
        OnTheWay = 3,
        /// <summary>
        /// NotDefined sits apart at 100 from the ordered actions.
        /// </summary>
        NotDefined = 100,

        Proc = Process // синоним: проведение
    }
}

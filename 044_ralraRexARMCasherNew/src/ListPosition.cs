namespace ralraRex.ARMCasherNew
{
    /// <summary>
    /// Особые значения BindingSource.Position: ListIsEmpty — в списке нет строк.
    /// </summary>
    public enum ListPosition
    {
        ListIsEmpty = -1
    }
}

namespace ralraRex.Dictionary.Client
{
    /// <summary>
    /// Outcome of a selection dialog.
    /// </summary>
    public enum EChooseResult
    {
        OK,
        Cancel
    }
}

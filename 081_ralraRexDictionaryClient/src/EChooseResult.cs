namespace ralraRex.Dictionary.Client
{
    /// <summary>
    /// Outcome of a selection dialog.
    /// </summary>
    public enum EChooseResult
    {
        OK,
        Cancel,

        // Synonyms of OK, as the callers name it.
        Ok = OK,
        Yes = OK
    }
}

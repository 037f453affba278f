namespace ralraRex.LabelPrinting.Client
{
    /// <summary>
    /// Asks for the next label to print; the handler fills the arguments or leaves them empty.
    /// </summary>
    public delegate void LabelPrintEventHandler(object sender, LabelPrintEventArgs e);
}

namespace ralraRex.LabelPrinting.BusinessObjects
{
    /// <summary>
    /// The port a direct-print job is copied to; the member name is the device name.
    /// </summary>
    public enum DirectPrinterPort
    {
        LPT1,
        LPT2,
        LPT3,
        COM1,
        COM2,
        COM3,
        COM4
    }
}

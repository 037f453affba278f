namespace ralraRex.DigitalInvoice
{
    /// <summary>
    /// Values of DigitalInvoiceReaderNameAttribute.Options (an int, so that attributes can take them).
    /// </summary>
    public static class DigitalInvoiceReaderOptions
    {
        /// <summary>
        /// Base fields only (no СтатусУТ, ТочкаУчетаСведений...), no EDigitalInvoiceReaderOptions flag set.
        /// </summary>
        public const int BaseOnly = 0;
    }
}

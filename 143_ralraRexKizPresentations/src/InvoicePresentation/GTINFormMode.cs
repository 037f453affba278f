namespace ralraRex.Kiz.Presentations.InvoicePresentation
{
    using System;

    /// <summary>
    /// Режим 
    /// </summary>
    [Flags]
    public enum GTINFormMode
    {
        /// <summary>
        /// без режима
        /// </summary>
        None = 0,

        /// <summary>
        /// Штрихкод, но не UPS/SSCC
        /// </summary>
        Gtin = 2,

        /// <summary>
        /// UPS/SSCC
        /// </summary>
        Sscc = 4
    }
}

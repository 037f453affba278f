namespace Interop.SHTRIH_FFD_12
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>The TBarcodeAlignment in SHTRIH_FFD_12</summary>
    [Guid("E6D6AEFE-F942-45D9-847F-B307AA023A83")]
    [TypeIdentifier("332C8050-469C-4B4D-A192-68CD3CB252BA", "Interop.SHTRIH_FFD_12.TBarcodeAlignment")]
    public enum TBarcodeAlignment
    {
        /// <summary>
        /// Implicit values start at 0: baCenter is 0, baLeft 1, baRight 2. Inserting or reordering
        /// members changes the numbers passed through the interop type, so the order must stay as
        /// is.
        /// </summary>
        baCenter,
        baLeft,
        baRight,
    }
}

// Part of the stand-in for the Interop.SHTRIH_FFD_12 COM interop (Shtrih DrvFR, FFD 1.2): the enum of the
// interop, moved here from part 038, which held the copy the compiler embeds (its TypeIdentifier
// line dropped: this assembly is the library itself).
namespace Interop.SHTRIH_FFD_12
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>The TBarcodeAlignment in SHTRIH_FFD_12</summary>
    [Guid("E6D6AEFE-F942-45D9-847F-B307AA023A83")]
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

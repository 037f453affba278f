/*
 * Checks AlternateConcursionFlagDescription, which turns comma-separated flag names into
 * AlternateConcursionFlags and back, with a second argument that marks the empty set.
 */
using ralraRex.Invoice.Client.DigitalInvoicesImport;
using Xunit;

namespace ralraRex.Invoice.Tests
{
    /// <summary>
    /// The import form keeps the alternate goods matching as comma-separated flag names (the
    /// string DigitalInvoiceImporter takes, e.g. "ByBarcode,ByCode" from the update-server task).
    /// </summary>
    public class AlternateConcursionFlagsTests
    {
        [Fact]
        public void NamesParseAndFormatBack()
        {
            AlternateConcursionFlags? flags;
            // Names match ignoring case, and each recognised name adds its flag.
            Assert.True(AlternateConcursionFlagDescription.TryParse("ByBarcode,bycode", "0", out flags));
            Assert.Equal(AlternateConcursionFlags.ByBarcode | AlternateConcursionFlags.ByCode, flags);
            // Format writes names in its own order, ByCode before ByBarcode, not the order they
            // were parsed in.
            Assert.Equal("ByCode,ByBarcode", AlternateConcursionFlagDescription.Format(flags, "0"));
        }

        [Fact]
        public void EmptyMarkerNullAndUnknownNames()
        {
            AlternateConcursionFlags? flags;
            // The marker "0" parses to no flags, and no flags format back as the marker.
            Assert.True(AlternateConcursionFlagDescription.TryParse("0", "0", out flags));
            Assert.Equal((AlternateConcursionFlags)0, flags);
            Assert.Equal("0", AlternateConcursionFlagDescription.Format(flags, "0"));
            // Null parses successfully to a null value, kept apart from the empty set.
            Assert.True(AlternateConcursionFlagDescription.TryParse(null, "0", out flags));
            Assert.Null(flags);
            // One unknown name makes the whole string fail to parse.
            Assert.False(AlternateConcursionFlagDescription.TryParse("ByCode,ByColour", "0", out flags));
        }

        [Fact]
        public void StripesAreOrderedBarcodeFirst()
        {
            // GetValues lists the four flags with ByBarcode first, an order that differs from the
            // one Format writes.
            Assert.Equal(new[] { AlternateConcursionFlags.ByBarcode, AlternateConcursionFlags.ByCode, AlternateConcursionFlags.ByName, AlternateConcursionFlags.ByPercent },
                AlternateConcursionFlagDescription.GetValues());
        }
    }
}

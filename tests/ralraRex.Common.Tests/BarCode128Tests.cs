using ralraRex.Common.BarCodes;
using Xunit;

namespace ralraRex.Common.Tests
{
	public class BarCode128Tests
	{
		[Fact]
		public void TextIsEncodedInSetBWithChecksumAndStop()
		{
			// Start B (204), the letters, checksum (104 + 33 + 2*34 + 3*35) mod 103 = 1 -> '!', stop (206).
			Assert.Equal("\u00CCABC!\u00CE", BarCode128.BuildBarCode128b("ABC"));
		}

		[Fact]
		public void DigitRunIsPackedInPairsOfSetC()
		{
			// Start C (205), 12 -> ',', 34 -> 'B', 56 -> 'X', checksum (105 + 12 + 2*34 + 3*56) mod 103 = 44 -> 'L'.
			Assert.Equal("\u00CD,BXL\u00CE", BarCode128.BuildBarCode128b("123456"));
		}

		[Fact]
		public void TextWithCharacterOutsideTheSetGivesEmpty()
		{
			Assert.Equal(string.Empty, BarCode128.BuildBarCode128b("AB\tC"));
		}
	}
}

using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Parsers;
using Xunit;

namespace ralraRex.Kiz.Extensions.Tests
{
    public class KizParserTests
    {
        const string Gs = "\u001d";
        const string Gtin = "04607028390018";
        const string Serial = "5KPSXNB8HPVTK";

        [Fact]
        public void Parse_SplitsScannedCodeAtGroupSeparators()
        {
            var code = "01" + Gtin + "21" + Serial + Gs + "91EE06" + Gs + "92dGVzdGNyeXB0bw==";

            var parsed = KizParser.Parse(code);

            Assert.Equal(Gtin, parsed.Gtin);
            Assert.Equal(Serial, parsed.Serial);
            Assert.Equal("EE06", parsed.CheckKey);
            Assert.Equal("dGVzdGNyeXB0bw==", parsed.CheckCode);
            Assert.Equal(Gtin + Serial, parsed.GtinSgtin);
        }

        [Fact]
        public void Parse_ReadsExpiryAndBatchAfterSerial()
        {
            var parsed = KizParser.Parse("]d2" + "01" + Gtin + "21ABC123" + Gs + "17250131" + "10SER-7");

            Assert.Equal("ABC123", parsed.Serial);
            Assert.Equal("250131", parsed.ExpirationDate);
            Assert.Equal("SER-7", parsed.Batch);
        }

        [Fact]
        public void Parse_KeyboardInputWithoutSeparators_UsesPharmaSerialLength()
        {
            var parsed = KizParser.Parse("01" + Gtin + "21" + Serial + "91EE06" + "92crypto");

            Assert.Equal(Serial, parsed.Serial);
            Assert.Equal("EE06", parsed.CheckKey);
            Assert.Equal("crypto", parsed.CheckCode);
        }

        [Fact]
        public void Parse_BracketedForm()
        {
            var parsed = KizParser.Parse("(01)" + Gtin + "(21)" + Serial + "(17)260630");

            Assert.Equal(Gtin + Serial, parsed.GtinSgtin);
            Assert.Equal("260630", parsed.ExpirationDate);
        }

        [Fact]
        public void BoxCodeAndNonMarkingStrings()
        {
            Assert.Equal("046070283900000012", KizParser.ParseBoxBarcode("00046070283900000012"));
            Assert.Equal("4607028390018", KizParser.ParseBoxBarcode("4607028390018"));
            Assert.False(KizParser.IsKiz("4607028390018"));
            Assert.Null(KizParser.Parse("hello"));
        }

        [Fact]
        public void SpecialSymbolsVerifier_RestoresSeparators()
        {
            Assert.Equal("01" + Gtin + "21" + Serial + Gs + "91EE06" + Gs + "92crypto",
                KizSpecialSymbolsVerifier.ProcessKiz("01" + Gtin + "21" + Serial + "<GS>91EE06<GS>92crypto"));
            Assert.Equal("01" + Gtin + "21" + Serial + Gs + "91EE06" + Gs + "92crypto",
                KizSpecialSymbolsVerifier.ProcessKiz("01" + Gtin + "21" + Serial + "91EE06" + "92crypto"));
        }

        [Fact]
        public void KizItem_TakesPartsFromScannedCode()
        {
            var item = new KizItem("01" + Gtin + "21" + Serial + Gs + "17250131" + Gs + "91EE06" + Gs + "92crypto");

            Assert.Equal(Gtin, item.GTIN);
            Assert.Equal(Serial, item.SGTIN);
            Assert.Equal(Gtin + Serial, item.GTIN_SGTIN);
            Assert.Equal("250131", item.EXPIRATION_DATE);
            Assert.False(item.IsSscc());

            var box = new KizItem("00046070283900000012");
            Assert.True(box.IsSscc());
            Assert.Equal("046070283900000012", box.GTIN_SGTIN_SSCC);
        }

        [Fact]
        public void KizItem_GtinAndSerialComeFromStoredSgtin()
        {
            var item = new KizItem { GTIN_SGTIN = Gtin + Serial };

            Assert.Equal(Gtin, item.GTIN);
            Assert.Equal(Serial, item.SGTIN);
        }
    }
}

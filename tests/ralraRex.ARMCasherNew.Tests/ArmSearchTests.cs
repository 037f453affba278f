using System.Collections.Generic;
using System.Linq;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMSearch;
using ralraRex.ARMSearch.Interfaces;
using ralraRex.ARMSearch.Model;
using Xunit;

namespace ralraRex.ARMCasherNew.Tests
{
    /// <summary>
    /// The goods search of the categorical groups window (CategoricalGroupContextPresenter): a
    /// name is found despite a typo only in the similarity mode, a barcode only as a whole token,
    /// and a name typed in the Latin layout after Correct().
    /// </summary>
    public class ArmSearchTests
    {
        private static readonly List<STOCK_DETAIL> Stock = new List<STOCK_DETAIL>
        {
            new STOCK_DETAIL { GOODS_NAME = "Анальгин табл. 500мг", INTERNAL_BARCODE = "2000000000121" },
            new STOCK_DETAIL { GOODS_NAME = "Аспирин кардио табл. 100мг", INTERNAL_BARCODE = "2000000000015" },
        };

        private static List<STOCK_DETAIL> Find(string filter, SearchType type, bool barcode = false)
        {
            var properties = new List<ISearchProperty>
            {
                barcode ? (ISearchProperty)new SearchProperty<STOCK_DETAIL, string>(s => s.INTERNAL_BARCODE, type)
                        : new SearchProperty<STOCK_DETAIL, string>(s => s.GOODS_NAME, type)
            };
            return new ArmSearcher<STOCK_DETAIL>(Stock, new LevenshteinStringSimilarity(), 0.7d).Filter(filter, properties);
        }

        [Fact]
        public void TypoIsFoundOnlyBySimilarity()
        {
            Assert.Empty(Find("асприн кардио", SearchType.Readable));
            Assert.Equal("Аспирин кардио табл. 100мг", Find("асприн кардио", SearchType.Similarity).Single().GOODS_NAME);
            Assert.Empty(Find("парацетамол", SearchType.Similarity));
            Assert.Equal(2, Find("  ", SearchType.Readable).Count);
        }

        [Fact]
        public void BarcodeIsAWholeTokenAndLatinLayoutIsCorrected()
        {
            Assert.Empty(Find("200000000001", SearchType.Token, true));
            Assert.Equal("2000000000015", Find("2000000000015", SearchType.Token, true).Single().INTERNAL_BARCODE);
            Assert.Empty(Find("fyfkmubY", SearchType.Readable));
            Assert.Equal("Анальгин табл. 500мг", Find("fyfkmubY".Correct(), SearchType.Readable).Single().GOODS_NAME);
        }
    }
}

using System;
using System.Collections.Generic;
using ralraRex.UnifiedReferenceBook.BusinessObjects;
using ralraRex.UnifiedReferenceBook.EsGoodsCollapse;
using ralraRex.UnifiedReferenceBook.EsGoodsCollapse.Models;
using Xunit;

namespace ralraRex.UnifiedReferenceBook.Tests
{
    /// <summary>
    /// The registry attributes the manual goods collapse filters by (EsCollapseManualAction).
    /// </summary>
    public class EsGoodsCollapseTests
    {

        [Fact]
        public void AttributesReadBackFromTheirNamesAndCodes()
        {
            Assert.Equal("Наименование, АТХ", EsAttribute.GetEsAttributesAsString(EsAttributes.GoodsName | EsAttributes.Atx));
            Assert.Equal(EsAttributes.GoodsName | EsAttributes.Atx, EsAttribute.GetStringAsEsAttributes("АТХ, GoodsName, неизвестный"));
            // Names are summed, not combined: a repeated name counts twice.
            Assert.Equal((EsAttributes)32, EsAttribute.GetStringAsEsAttributes("ОА, ОА"));
        }
    }
}

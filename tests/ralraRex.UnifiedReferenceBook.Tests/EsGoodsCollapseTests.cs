using System;
using System.Collections.Generic;
using ralraRex.UnifiedReferenceBook.BusinessObjects;
using ralraRex.UnifiedReferenceBook.EsGoodsCollapse;
using ralraRex.UnifiedReferenceBook.EsGoodsCollapse.Models;
using Xunit;

namespace ralraRex.UnifiedReferenceBook.Tests
{
    /// <summary>
    /// Manual goods collapse (EsCollapseManualAction runs EsGoodsCollapseController) and the registry
    /// attributes its filter names.
    /// </summary>
    public class EsGoodsCollapseTests
    {
        [Fact]
        public void LowerListsFollowTheCurrentGoodsRow()
        {
            var first = new ES_COLLAPSE_GOODS_NEW { GOODS_NAME = "A" };
            var second = new ES_COLLAPSE_GOODS_NEW { GOODS_NAME = "B" };
            second.Binds.Add(new ES_COLLAPSE_GOODS_NEW { GOODS_NAME = "B bind" });
            second.Unifies.Add(new ES_COLLAPSE_GOODS_NEW { GOODS_NAME = "B unify" });
            var controller = new EsGoodsCollapseController();
            controller.Model.Goods = new List<ES_COLLAPSE_GOODS_NEW> { first, second };

            controller.CurrentRowChanged(1);
            Assert.Equal("B bind", controller.Model.Binds[0].GOODS_NAME);
            Assert.Equal("B unify", controller.Model.Unifies[0].GOODS_NAME);

            controller.CurrentRowChanged(-1);
            Assert.Empty(controller.Model.Binds);
            Assert.Empty(controller.Model.Unifies);
        }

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

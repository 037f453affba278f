using System;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasherNew;
using ralraRex.ARMCasherNew.Notifications;
using Xunit;

namespace ralraRex.ARMCasher.Tests
{
    public class GoodsDefectWarnerTests
    {
        [Fact]
        public void WithoutTheLicensedOption_ADefectSeriesIsNeitherBlockedNorFlagged()
        {
            // Без лицензии модуля брака настройка FALSIFICATION не читается и проверка выключена.
            GoodsDefectConfig.Load();
            Assert.False(GoodsDefectConfig.IsNeedCheck);
            Assert.Null(GoodsDefectConfig.WarnGoodsDefect);

            var lot = new STOCK_DETAIL { GOODS_NAME = "Аспирин", SERIES = "A1", IsGoodsDefectValid = true };
            Tuple<bool?, bool> result = new GoodsDefectWarner().Warn(lot, null);

            Assert.Null(result.Item1);
            Assert.False(result.Item2);
        }
    }
}

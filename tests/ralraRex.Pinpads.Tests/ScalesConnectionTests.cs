using System;
using ralraRex.Scales.Driver;
using Xunit;

namespace ralraRex.Pinpads.Tests
{
    /// <summary>
    /// Loading goods into the scales (ScalesGoodsControl) sends each item through the Shtrih
    /// driver; without a session with the scales the driver refuses before any command.
    /// </summary>
    public class ScalesConnectionTests
    {
        [Fact]
        public void GoodsAreNotSentWithoutASessionWithTheScales()
        {
            var ex = Assert.Throws<Exception>(() => new ShtrihScalesDriver().SetGoodsInfo(7, "Яблоки", 120m));

            Assert.Equal("Не установлено соединение с весами", ex.Message);
        }
    }
}

using System;
using ralraRex.Scales.Driver;
using Xunit;

namespace ralraRex.Pinpads.Tests
{
    /// <summary>
    /// The scales panel checks the link to the selected scales through the Shtrih driver; absent
    /// scales give the driver's result code and description as the scales' status.
    /// </summary>
    public class ScalesConnectionTests
    {
        [Fact]
        public void AbsentScalesReportDriverResult()
        {
            var ex = Assert.Throws<Exception>(() => new ShtrihScalesDriver().TestConnection("127.0.0.1", 30));

            Assert.Equal("-1 Нет связи с весами", ex.Message);
        }
    }
}

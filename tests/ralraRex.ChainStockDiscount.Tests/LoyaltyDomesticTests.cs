using System;
using Newtonsoft.Json;
using ralraRex.Loyalty.Domestic;
using ralraRex.Loyalty.Domestic.Service;
using Xunit;

namespace ralraRex.ChainStockDiscount.Tests
{
    public class LoyaltyDomesticTests
    {
        private class StartableLoyaltyDomesticService : LoyaltyDomesticService
        {
            public void Start() { OnStart(new string[0]); }
        }

        [Fact]
        public void ServiceStopsAtItsConnectionStringCheck()
        {
            var ex = Assert.ThrowsAny<Exception>(() => new StartableLoyaltyDomesticService().Start());
            Assert.Contains("строку подключения", ex.Message);
        }

        [Theory]
        [InlineData(OperationType.CHARGE, OperationType.REFUND_DEBIT)]
        [InlineData(OperationType.DEBIT, OperationType.REFUND_CHARGE)]
        public void RefundReportsTheOperationItPerformedAndKeepsItOverTheWire(OperationType refunded, OperationType performed)
        {
            var responce = new ApiRefundResponce(refunded, Guid.NewGuid(), 10m, 2m, false);
            var received = JsonConvert.DeserializeObject<ApiRefundResponce>(JsonConvert.SerializeObject(responce));

            Assert.Equal(performed, responce.OperationType);
            Assert.Equal(performed, received.OperationType);
            Assert.Equal(responce.TransactionId, received.TransactionId);
        }
    }
}

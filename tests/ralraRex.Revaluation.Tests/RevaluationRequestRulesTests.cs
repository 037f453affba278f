/*
 * Checks RevaluationRequestController.IsDuplicate: a line with the same goods and lot as a line
 * already in the request is a duplicate, and the out parameter returns that earlier line.
 */
using System;
using ralraRex.ActRevaluation2.Client.RevaluationRequest.BusinessObjects;
using ralraRex.ActRevaluation2.Client.RevaluationRequest.Client;
using Xunit;

namespace ralraRex.Revaluation.Tests
{
    public class RevaluationRequestRulesTests
    {
        [Fact]
        public void SameGoodsOfTheSameLotIsPickedTwice()
        {
            var lot = Guid.NewGuid();
            var first = new RevaluationRequestItem { IdGoods = 5, LotId = lot };
            var otherLot = new RevaluationRequestItem { IdGoods = 5, LotId = Guid.NewGuid() };
            var request = new RevaluationRequest();
            request.Items.Add(first);
            request.Items.Add(otherLot);

            RevaluationRequestItem duplicate;
            // A new item with the same IdGoods and LotId as first matches it, although otherLot
            // has the same goods too.
            Assert.True(RevaluationRequestController.IsDuplicate(request, new RevaluationRequestItem { IdGoods = 5, LotId = lot }, out duplicate));
            Assert.Same(first, duplicate);
            // A line is no duplicate of itself, nor of the same goods in another lot.
            Assert.False(RevaluationRequestController.IsDuplicate(request, first, out duplicate));
            // The same lot with other goods does not match.
            Assert.False(RevaluationRequestController.IsDuplicate(request, new RevaluationRequestItem { IdGoods = 6, LotId = lot }, out duplicate));
        }
    }
}

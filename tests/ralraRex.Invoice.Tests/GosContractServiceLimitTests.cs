using System;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Contracts.Client.GosContract.BusinessObject;
using ralraRex.Invoice.BusinessObjects;
using Xunit;

namespace ralraRex.Invoice.Tests
{
    public class GosContractServiceLimitTests
    {
        /// <summary>
        /// The service sum limit is checked at the contract goods' price, not the line's retail price:
        /// 10 × 40.00 is within 450.00 although the line sells at 50.00.
        /// </summary>
        [Fact]
        public void SumLimitIsCheckedAtTheContractPrice()
        {
            var goods = new GOS_CONTRACT_GOODS { ID_GOS_CONTRACT_GOODS = Guid.NewGuid(), PRICE = 40m };
            var contract = new GOS_CONTRACT();
            contract.Goods.Add(goods);
            var item = new INVOICE_ITEM { ID_GOS_CONTRACT_GOODS = goods.ID_GOS_CONTRACT_GOODS, QUANTITY = 10, RETAIL_PRICE = 50m, SERVICE_LIMIT_SUM = 450m };
            Type warning = typeof(ralraRex.Invoice.Client.InvoiceForm).Assembly.GetType("ralraRex.Invoice.Client.Validation.InvalidGosContractGoodsServiceLimitQtyAndSumValidationWarning", true);
            Assert.True(string.IsNullOrEmpty(((BaseSummaryValidationWarning)Activator.CreateInstance(warning, item, contract)).Message));
        }
    }
}

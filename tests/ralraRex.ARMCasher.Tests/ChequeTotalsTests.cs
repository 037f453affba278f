using System;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCommon;
using ralraRex.Discount2.BusinessObjects;
using ralraRex.KKMWrapper;
using Xunit;

namespace ralraRex.ARMCasher.Tests
{
    public class ChequeTotalsTests
    {
        private static CHEQUE_ITEM Item(decimal price, decimal quantity, int vat, params decimal[] discounts)
        {
            var item = new CHEQUE_ITEM { LOT_PRICE_VAT = price, QUANTITY = quantity, VAT_SAL = vat, GOODS_NAME = "Товар" };
            foreach (decimal discount in discounts)
                item.Discount2MakeItemList.Add(new DISCOUNT2_MAKE_ITEM { AMOUNT = discount });
            return item;
        }

        [Fact]
        public void CalculateFields_TotalsItemsDiscountsAndPayments()
        {
            var cheque = new CHEQUE();
            cheque.CHEQUE_ITEMS.Add(Item(100.00m, 2, 10, 5.00m, 2.50m));
            cheque.CHEQUE_ITEMS.Add(Item(33.33m, 0.5m, 20));
            cheque.AddChequePayment(new CHEQUE_PAYMENT(100m));
            cheque.AddChequePayment(new CHEQUE_PAYMENT(109.17m, PaymentType.Card, "4276****1234", null));
            cheque.Recive = 150m;

            cheque.CalculateFields();

            Assert.Equal(192.50m, cheque.CHEQUE_ITEMS[0].SUMM);
            Assert.Equal(7.50m, cheque.CHEQUE_ITEMS[0].SUMM_DISCOUNT);
            Assert.Equal(16.67m, cheque.CHEQUE_ITEMS[1].SUMM);
            Assert.Equal(209.17m, cheque.SUMM);
            Assert.Equal(7.50m, cheque.SUM_DISCOUNT);
            Assert.Equal(216.67m, cheque.SumWithoutDiscount);
            Assert.Equal(100m, cheque.SUM_CASH);
            Assert.Equal(109.17m, cheque.SUM_CARD);
            Assert.Equal(cheque.SUMM, cheque.CHEQUE_PAYMENTS_SUM);
            Assert.Equal(PaymentType.Mixed, cheque.CHEQUE_PAYMENT_TYPE);
            Assert.Equal(50m, cheque.ChangeSum);
        }

        [Fact]
        public void CalculateFields_KeepsSumOfChequeWithoutItems()
        {
            var cashOut = new CHEQUE { CHEQUE_TYPE_ENUM = ChequeType.CASH_OUT };
            cashOut.AddChequePayment(new CHEQUE_PAYMENT(500m));
            cashOut.SUMM = 500m;

            cashOut.CalculateFields();

            Assert.Equal(500m, cashOut.SUMM);
            Assert.Equal("CASH_OUT", cashOut.CHEQUE_TYPE);
            Assert.Equal(PaymentType.Cash, cashOut.CHEQUE_PAYMENT_TYPE);
        }

        [Fact]
        public void RemovingPaymentsUpdatesPaymentSums()
        {
            var cheque = new CHEQUE();
            cheque.AddChequePayment(new CHEQUE_PAYMENT(10m, PaymentType.Prepayment));
            cheque.AddChequePayment(new CHEQUE_PAYMENT(20m, PaymentType.Credit));
            cheque.AddChequePayment(new CHEQUE_PAYMENT(30m));

            cheque.RemoveAllChequePayments(p => p.SEPARATE_TYPE_ENUM != PaymentType.Prepayment);

            Assert.Equal(10m, cheque.SUM_PREPAYMENT);
            Assert.Equal(0m, cheque.SUM_CREDIT);
            Assert.Equal(0m, cheque.SUM_CASH);
            Assert.Equal("TYPE7", Assert.Single(cheque.CHEQUE_PAYMENTS).SEPARATE_TYPE);
        }

        [Theory]
        [InlineData("SALE", KKM_ChequeType.Sale)]
        [InlineData("RETURN", KKM_ChequeType.Return)]
        [InlineData("CASH_IN", KKM_ChequeType.CashIncome)]
        [InlineData("EXCHANGE_CASH_NONMERCH", KKM_ChequeType.CashIncome)]
        [InlineData("CASH_OUT", KKM_ChequeType.CashOutcome)]
        public void KkmChequeTypeFollowsChequeType(string chequeType, KKM_ChequeType expected)
        {
            var cheque = new CHEQUE { CHEQUE_TYPE = chequeType };

            var kkmCheque = new KKM_CHEQUE(cheque, "Cash", true, 0, DateTime.Now, false, null, null);

            Assert.Equal(expected, kkmCheque.CHEQUE_TYPE_ENUM);
        }

        [Fact]
        public void KkmChequeVatSumsGroupItemsByRate()
        {
            var kkmCheque = new KKM_CHEQUE(new CHEQUE(), "Cash", true, 0, DateTime.Now, false, null, null);
            kkmCheque.CHEQUE_ITEMS.Add(new KKM_CHEQUE_ITEM { SUMM = 110m, VAT_SAL = 10 });
            kkmCheque.CHEQUE_ITEMS.Add(new KKM_CHEQUE_ITEM { SUMM = 55m, VAT_SAL = 10 });
            kkmCheque.CHEQUE_ITEMS.Add(new KKM_CHEQUE_ITEM { SUMM = 120m, VAT_SAL = 20 });

            var vat = kkmCheque.GetVatSum();

            Assert.Equal(15m, vat[10]);
            Assert.Equal(20m, vat[20]);
        }

        [Fact]
        public void PaymentTypeSynonymsStoreTheCodeOfTheirValue()
        {
            var payment = new CHEQUE_PAYMENT(10m, PaymentType.CardPayment);
            Assert.Equal("TYPE2", payment.SEPARATE_TYPE);

            var cheque = new CHEQUE();
            cheque.AddChequePayment(payment);
            Assert.Equal(10m, cheque.SUM_CARD);
            Assert.Equal("Безналичная", cheque.CHEQUE_PAYMENT_TYPE_NAME);
        }
    }
}

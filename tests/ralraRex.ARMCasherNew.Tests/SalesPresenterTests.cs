using System;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasher.Loyalty;
using ralraRex.Loyalty;
using Xunit;

namespace ralraRex.ARMCasherNew.Tests
{
    /// <summary>
    /// What the sales presenter does after a sale: the cheque's SailPlay programme is asked for
    /// the buyer's card again in the background, and its failure does not undo the sale.
    /// </summary>
    public class SalesPresenterTests
    {
        private class Programme : ILoyaltyProgram
        {
            public int Asked;
            public bool Fail;
            public string Name { get { return "SailPlay"; } }
            public LoyaltyType LoyaltyType { get { return LoyaltyType.Splay; } }
            public Guid IdGlobal { get; } = Guid.NewGuid();
            public int SortOrder { get { return 0; } }
            public bool IsExplicitDiscount { get { return false; } }
            public bool IsCompatibleTo(Guid idDiscount) { return true; }
            public object GetLoyaltyParams() { return null; }
            public void PreOrderCalculation(CHEQUE cheque) { }
            public DISCOUNT2_CARD_POLICY GetLoyaltyCard() { return null; }
            public void BeginTransaction() { }
            public void Debit(CHEQUE cheque, decimal points) { }
            public void Charge(CHEQUE cheque) { }
            public void Commit() { }
            public void Rollback() { }
            public ILpTransResult RefundDebit(CHEQUE b, CHEQUE r, System.Collections.Generic.List<CHEQUE> l) { return null; }
            public ILpTransResult RefundCharge(CHEQUE b, CHEQUE r, System.Collections.Generic.List<CHEQUE> l) { return null; }

            public LoyaltyCardInfo GetLoyaltyCardInfo(bool refresh)
            {
                Asked++;
                if (Fail)
                    throw new InvalidOperationException("SailPlay недоступен");
                return new LoyaltyCardInfo();
            }
        }

        [Fact]
        public void AfterASaleOnlyTheChequesSailPlayProgrammeIsAskedAndItsFailureIsOnlyLogged()
        {
            Assert.True(LoyaltyProgManager.SendChequeToSailPlayAsync(new CHEQUE()).Wait(5000));

            var sailPlay = new Programme();
            var cheque = new CHEQUE();
            cheque.AddLp(sailPlay);
            Assert.True(LoyaltyProgManager.SendChequeToSailPlayAsync(cheque).Wait(5000));
            Assert.Equal(1, sailPlay.Asked);

            sailPlay.Fail = true;
            Assert.True(LoyaltyProgManager.SendChequeToSailPlayAsync(cheque).Wait(5000));
            Assert.Equal(2, sailPlay.Asked);
        }
    }
}

/*
 * Strips any earlier rounding discount from every cheque item and recalculates the cheque, then,
 * for a cash payment with items and an enabled rounding program, takes the part of the cheque sum
 * above the nearest lower multiple of the step. LoyaltyProgManager.Distribute spreads that
 * remainder over the items by their sums, and each item with a positive share gets a rounding
 * discount line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.ARMBusinessLogic.Discount.Managers;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasher.Loyalty;
using ralraRex.Discount2.BusinessObjects;

namespace ralraRex.ARMBusinessLogic.Discount
{
    /// <summary>
    /// Скидка округления: при оплате наличными сумма чека округляется вниз до шага программы
    /// округления (DISCOUNT_VALUE, рублей; не задан — до рубля), разница даётся скидкой,
    /// разнесённой по позициям. Без наличной оплаты прежняя скидка округления снимается.
    /// </summary>
    public class RoundingDiscount
    {
        private readonly RoundingDiscountDataManager _dataManager;

        public RoundingDiscount(RoundingDiscountDataManager dataManager)
        {
            _dataManager = dataManager;
        }

        public void Apply(CHEQUE cheque, bool isCashPaymentType)
        {
            // Removal comes first so that repeated calls never stack rounding discounts; for a
            // non-cash payment this removal is the whole effect.
            foreach (CHEQUE_ITEM item in cheque.CHEQUE_ITEMS)
                item.Discount2MakeItemList.RemoveAll(d => d.ID_DISCOUNT2_PROGRAM_GLOBAL == ARM_DISCOUNT2_PROGRAM.RoundingDiscountGUID);
            // Runs before the early returns, so the cheque is recalculated even when no new
            // discount is added.
            cheque.CalculateFields();

            if (!isCashPaymentType || cheque.CHEQUE_ITEMS.Count == 0)
                return;

            ARM_DISCOUNT2_PROGRAM program = _dataManager.GetRoundingProgram();
            if (program == null)
                return;

            decimal step = program.DISCOUNT_VALUE > 0 ? program.DISCOUNT_VALUE : 1m;
            // Example: step 10 and SUMM 1234.56 give Floor(123.456) = 123, so the base is 1230 and
            // rest is 4.56; with step 1 rest is 0.56.
            decimal rest = cheque.SUMM - Math.Floor(cheque.SUMM / step) * step;
            // A sum that is already a multiple of the step leaves nothing to discount.
            if (rest <= 0)
                return;

            IDictionary<Guid, decimal> shares = LoyaltyProgManager.Distribute(
                cheque.CHEQUE_ITEMS.Select(i => new KeyValuePair<Guid, decimal>(i.ID_CHEQUE_ITEM_GLOBAL, i.SUMM)), cheque.SUMM, rest);
            foreach (CHEQUE_ITEM item in cheque.CHEQUE_ITEMS)
            {
                decimal amount;
                // Items that are missing from the shares or have a zero share get no discount
                // line.
                if (!shares.TryGetValue(item.ID_CHEQUE_ITEM_GLOBAL, out amount) || amount <= 0)
                    continue;
                item.Discount2MakeItemList.Add(new DISCOUNT2_MAKE_ITEM
                {
                    ID_CHEQUE_ITEM_GLOBAL = item.ID_CHEQUE_ITEM_GLOBAL,
                    ID_DISCOUNT2_PROGRAM_GLOBAL = ARM_DISCOUNT2_PROGRAM.RoundingDiscountGUID,
                    TYPE = "PROGRAM",
                    AMOUNT = amount,
                    DISCOUNT2_NAME = program.NAME,
                    DISABLE_PRINT_DISCOUNT_TEXT = program.DISABLE_PRINT_DISCOUNT_TEXT
                });
            }
        }
    }
}

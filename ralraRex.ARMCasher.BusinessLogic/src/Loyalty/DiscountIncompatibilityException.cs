using System;
using System.Collections.Generic;
using ralraRex.ARMBusinessLogic;
using ralraRex.Discount2.BusinessObjects;
using ralraRex.Loyalty;

namespace ralraRex.ARMCasher.Loyalty
{
    /// <summary>
    /// Программа лояльности несовместима со скидками чека: карты (полисы), программы
    /// дисконтирования, другие программы лояльности и уже рассчитанные скидки позиций, с которыми
    /// она не сочетается (пустые списки — программа этого вида уже подключена к чеку).
    /// </summary>
    public class DiscountIncompatibilityException : Exception
    {
        public DiscountIncompatibilityException(List<DISCOUNT2_CARD_POLICY> policyList, List<DISCOUNT2_PROGRAM> discountProgList,
            List<ILoyaltyProgram> loyaltyList, List<DISCOUNT2_MAKE_ITEM> makeItemList)
            : base("Программа лояльности несовместима со скидками чека")
        {
            PolicyList = policyList;
            DiscountProgList = discountProgList;
            LoyaltyList = loyaltyList;
            D2miList = makeItemList;
        }

        public List<DISCOUNT2_CARD_POLICY> PolicyList { get; private set; }

        public List<DISCOUNT2_PROGRAM> DiscountProgList { get; private set; }

        public List<ILoyaltyProgram> LoyaltyList { get; private set; }

        public List<DISCOUNT2_MAKE_ITEM> D2miList { get; private set; }
    }
}

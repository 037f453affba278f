/*
 * Checks whether a loyalty program of a given type can be added to a cheque and builds the text
 * printed around a slip. The compatibility check gathers every conflicting discount program, card
 * policy, other loyalty program and applied discount line on the cheque, then throws one exception
 * that carries all four lists. The header is built once and kept in a static field, while the
 * footer is built anew on each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMCasher.Loyalty;
using ralraRex.Discount2.BusinessObjects;
using ralraRex.Loyalty;
using ralraRex.MetaData.Client;
using ralraRex.ARMCasher;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCasherNew;
using ralraRex.Dictionary.Server;


namespace ralraRex.ARMCasherNew
{
    public static class LoyaltyProgHelper
    {
        /// <summary>
        /// Cached slip header, filled on the first call to GetSlipChequeHeader and reused for the
        /// rest of the process lifetime.
        /// </summary>
        private static string _header;

        /// <summary>
        /// Extension method on CHEQUE that returns normally only when nothing on the cheque
        /// conflicts with the given loyalty type; otherwise it throws
        /// DiscountIncompatibilityException with the offending items.
        /// </summary>
        public static void CheckLoyaltyCompatibility(this CHEQUE cheque, LoyaltyType loyaltyType)
        {
            List<DISCOUNT2_CARD_POLICY> cardPolicyList = new List<DISCOUNT2_CARD_POLICY>();
            List<DISCOUNT2_PROGRAM> programList = new List<DISCOUNT2_PROGRAM>();
            List<ILoyaltyProgram> clientList = new List<ILoyaltyProgram>();
            List<DISCOUNT2_MAKE_ITEM> makeItemList = new List<DISCOUNT2_MAKE_ITEM>();

            // A program of the same type already on the cheque is treated as a conflict at once,
            // so the exception is thrown with all four lists still empty.
            if (cheque.LoyaltyPrograms.ContainsKey(loyaltyType))
            {
                throw new DiscountIncompatibilityException(cardPolicyList, programList, clientList, makeItemList);
            }

            foreach (var item in cheque.DiscountProgramList)
            {
                if (!LoyaltyProgManager.IsCompatible(loyaltyType, item.ID_DISCOUNT2_PROGRAM_GLOBAL))
                {
                    programList.Add(item);
                }
            }

            foreach (DISCOUNT2_CARD_POLICY item in cheque.DiscountCardPolicyList)
            {
                // Loyalty cards are skipped here because their programs are checked through
                // cheque.LoyaltyPrograms below.
                if (item is LoyaltyCard)
                {
                    continue;
                }

                if (!LoyaltyProgManager.IsCompatible(loyaltyType, item.ID_DISCOUNT2_CARD_TYPE_GLOBAL))
                {
                    cardPolicyList.Add(item);
                }
            }

            foreach (var item in cheque.LoyaltyPrograms.Values)
            {
                // The program's own type is excluded, so it is never reported as conflicting with
                // itself.
                if (item.LoyaltyType != loyaltyType)
                {
                    if (!LoyaltyProgManager.IsCompatible(loyaltyType, item.IdGlobal))
                    {
                        clientList.Add(item);
                    }
                }
            }

            foreach (DISCOUNT2_MAKE_ITEM item in cheque.DiscountList)
            {
                if (!LoyaltyProgManager.IsCompatible(loyaltyType, item.ID_DISCOUNT2_CARD_TYPE_GLOBAL) ||
                    !LoyaltyProgManager.IsCompatible(loyaltyType, item.ID_DISCOUNT2_CARD_GLOBAL) ||
                    !LoyaltyProgManager.IsCompatible(loyaltyType, item.ID_DISCOUNT2_PROGRAM_GLOBAL))
                {
                    // A discount line is kept even when an id is incompatible if its TYPE is the
                    // discount type belonging to this loyalty type.
                    if (item.TYPE != LoyaltyHelper.GetDiscountType(loyaltyType))
                    {
                        makeItemList.Add(item);
                    }
                }
            }

            // One conflict in any of the four lists is enough to reject the loyalty program.
            if (cardPolicyList.Count > 0
                || programList.Count > 0
                || clientList.Count > 0
                || makeItemList.Count > 0)
            {
                throw new DiscountIncompatibilityException(cardPolicyList, programList, clientList, makeItemList);
            }
        }

        public static string GetSlipChequeHeader()
        {
            // The header is built only while the cache is null or empty; once set it is never
            // rebuilt, even if the contractor data changes later.
            if (string.IsNullOrEmpty(_header))
            {
                CONTRACTOR_BL blContractor = new CONTRACTOR_BL();
                ContractorSelf self = DataSyncBL.Instance.ContractorSelf;

                StringBuilder sb = new StringBuilder();

                if (self != null)
                {
                    sb.AppendLine(self.NAME);
                    sb.AppendLine(self.ADDRESS);
                }

                sb.Append("********************************");

                _header = sb.ToString();
            }

            return _header;
        }

        public static string GetSlipChequeFooter()
        {
            // Produces the current local time as day-month-year hours:minutes, a space, then the
            // cash register name from the KKM settings, or nothing if that name is null.
            return DateTime.Now.ToString("dd-MM-yyyy HH:mm") + " "
                + (AppConfigurator.KKMSettings.Name ?? string.Empty);
        }
    }
}

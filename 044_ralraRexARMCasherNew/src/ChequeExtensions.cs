/*
 * Reports whether any item of a cheque has a discount entry from the internet order discount
 * program, matched by the program's global ID; a cheque with no items gives false.
 */
using System;
using System.Linq;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasherNew
{
    internal static class ChequeExtensions
    {
        public static Boolean ContainsInternetOrderDiscount(this CHEQUE cheque)
        {
            return cheque.CHEQUE_ITEMS.Any(ci => ci.Discount2MakeItemList.
                Any(dmi => dmi.ID_DISCOUNT2_PROGRAM_GLOBAL == InternetOrderDiscountProgram.ID));
        }
    }
}

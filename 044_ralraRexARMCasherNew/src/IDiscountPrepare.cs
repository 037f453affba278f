/*
 * Internal contract for deciding whether discount may be calculated for a cheque and for supplying
 * its cheque info items.
 */
using System.Collections.Generic;

using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.Discount2.BusinessObjects;

namespace ralraRex.ARMCasherNew
{
    internal interface IDiscountPrepare
    {
        bool AllowCalculateDiscount(CHEQUE cheque, bool allowInternetOrderDiscount);
        IEnumerable<CHEQUEINFO_ITEM> GetChequeInfoItems(CHEQUE cheque);
    }
}

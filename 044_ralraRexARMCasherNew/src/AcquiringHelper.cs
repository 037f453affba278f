 /*
  * Extension method that copies a card transaction's RRN, authorization code, PAN, reference
  * number and acquiring type into a new ACQUIRING_PARAMS, storing the type as its integer value.
  */
 using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMPinpad;

namespace ralraRex.ARMCasherNew
{
    public static class AcquiringHelper
    {
        public static ACQUIRING_PARAMS GetAcquiringParams(this ICardAuthorizeTransaction transaction)
        {
            return new ACQUIRING_PARAMS()
            {
                RRN = transaction.RRN,
                AUTHCODE = transaction.AuthorizationCode,
                PAN = transaction.PAN,
                REF_NUMBER = transaction.ReferenceNumber,
                PROVIDER = (int)transaction.AcquiringType
            };
        }
    }
}

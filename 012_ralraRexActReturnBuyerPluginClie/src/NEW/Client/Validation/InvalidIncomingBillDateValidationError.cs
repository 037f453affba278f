/*
 * Under BERU_FARMA licensing, checks that the incoming bill date falls in the server's current
 * year, with a tolerance across the December–January boundary.
 */
using ralraRex.ActReturnBuyerPlugin.Client.NEW.BusinessObject;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.MetaData;
using ralraRex.MetaData.Server;

namespace ralraRex.ActReturnBuyerPlugin.Client.NEW.Client.Validation
{
    internal class InvalidIncomingBillDateValidationError : BaseValidationError
    {
        public InvalidIncomingBillDateValidationError(ACT_RETURN_FROM_BUYER act)
        {
            if (LicenseChecker.TryModuleLicensed(LicensedModules.BERU_FARMA))
            {
                // The reference date comes from the server rather than the local clock, so client
                // clock drift does not change the outcome.
                var s = new DataService_BL();
                var dt = s.GetServerDateTime();
                // Some cases traced through the test: a server in December of year Y with a bill
                // in January of Y+1 passes. A server in January of Y with a bill in December of
                // Y-1 passes. A server in June of Y with a bill in December of Y-1 fails.
                if ((act.INCOMING_BILL_DATE.Year != dt.Year &&
                   act.INCOMING_BILL_DATE.Year != dt.Year)
                  && ! (dt.Month==12 && dt.Year +1 == act.INCOMING_BILL_DATE.Year && act.INCOMING_BILL_DATE.Month==1 )
                  && ! (dt.Month==1 && dt.Year -1 == act.INCOMING_BILL_DATE.Year && act.INCOMING_BILL_DATE.Month==12 )
                    )
                {
                    _message = @"Дата счет-фактуры должна быть в текущем году";
                    return;
                }
                else
                {
                    // A valid date sets an empty string rather than null. Without the license, the
                    // message is left untouched.
                    _message = @"";
                    return;
                }

            }
        }
    }
}

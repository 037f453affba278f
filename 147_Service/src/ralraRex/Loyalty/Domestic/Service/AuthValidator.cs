/*
 * Checks the credentials of incoming service calls. The user name must equal one fixed literal,
 * and the password is passed to LoyaltyDomesticBl.GetUser as the hashcode lookup key. When the
 * lookup succeeds, the stored user name becomes the identity of the current thread's principal.
 */
using System;
using System.IdentityModel.Selectors;
using System.IdentityModel.Tokens;
using System.Security.Principal;
using System.Threading;

namespace ralraRex.Loyalty.Domestic.Service
{
    class AuthValidator : UserNamePasswordValidator
    {
        LoyaltyDomesticBl _loyaltyDomesticBl;

        public override void Validate(string userName, string password)
        {
            if (userName != "hashcode")
            {
                throw new SecurityTokenValidationException("Invalid user name or password");
            }

            User user = null;
            try
            {
                user = _loyaltyDomesticBl.GetUser(password);
            }
            catch (Exception ex)
            {
                // A database failure is logged and then swallowed, so the caller gets the same
                // invalid-credentials error as for an unknown hashcode.
                Logger.Error(ex);
            }

            if (user == null)
            {
                throw new SecurityTokenValidationException("Invalid user name or password");
            }

            var identity = new GenericIdentity(user.Name, "user");
            // The principal is given no roles (null role array), so only its identity name is
            // meaningful.
            var principal = new GenericPrincipal(identity, null);
            Thread.CurrentPrincipal = principal;
        }

        public AuthValidator(LoyaltyDomesticBl loyaltyDomesticBl)
            : base()
        {
            this._loyaltyDomesticBl = loyaltyDomesticBl;
        }
    }
}

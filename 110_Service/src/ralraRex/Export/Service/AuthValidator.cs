/*
 * Validates HTTP Basic credentials for the self-hosted export service. The user name and password
 * are concatenated, hashed with Utils.Base64Hash, and looked up through ExportServiceBl.GetUser.
 * An unknown user causes a SecurityTokenException, which rejects the credentials. A found user
 * becomes the current thread's principal, with no roles.
 */
using ralraRex.Export.BusinessLogic;
using ralraRex.MetaData.Core;
using System;
using System.IdentityModel.Selectors;
using System.IdentityModel.Tokens;
using System.Security.Principal;
using System.Threading;

namespace ralraRex.Export.Service
{
    class AuthValidator : UserNamePasswordValidator
    {
        private ExportServiceBl _exportServiceBl = new ExportServiceBl();

        public AuthValidator(ExportServiceBl exportServiceBl)
        {
            _exportServiceBl = exportServiceBl;
        }

        public override void Validate(string userName, string password)
        {
            try
            {
                // The name and password are joined without a separator, so any stored hash must be
                // computed over exactly this concatenation.
                string hash = Utils.Base64Hash(userName + password);
                var user = _exportServiceBl.GetUser(hash);

                if (user == null)
                {
                    throw new SecurityTokenException("Неверное имя пользователя или пароль.");
                }

                var identity = new GenericIdentity(user.Name, "user");
                var principal = new GenericPrincipal(identity, null);
                // The principal carries only the user's name, and the null role array means role
                // checks will not match.
                Thread.CurrentPrincipal = principal;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}

/*
 * Checks user name and password credentials. The user name must equal a fixed literal, and the
 * password is passed to the business layer to look up a user. On success, the found user's name
 * becomes the current thread's principal, with no roles. Every rejection raises the same security
 * token exception.
 */
using System;
using System.IdentityModel.Selectors;
using System.IdentityModel.Tokens;
using System.Security.Principal;
using System.Threading;

namespace ralraRex.ChainStock.WebService
{
    class AuthValidator :  UserNamePasswordValidator
    {
        private ChainStockBl _chainStockBl;

        public override void Validate(string userName, string password)
        {
            if (userName != "hashcode")
            {
                throw new SecurityTokenException("Неверное имя пользователя или пароль");
            }
            User user;
            try
            {
                // A lookup error is logged and turned into the same rejection as a bad name or an
                // unknown user, so callers cannot tell these cases apart.
                user = this._chainStockBl.GetUser(password);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw new SecurityTokenException("Неверное имя пользователя или пароль");
            }
            if (user == null)
            {
                throw new SecurityTokenException("Неверное имя пользователя или пароль");
            }
            var identity = new GenericIdentity(user.Name, "user");
            var principal = new GenericPrincipal(identity, null);
            Thread.CurrentPrincipal = principal;
        }

        public AuthValidator(ChainStockBl chainStockBl) { _chainStockBl = chainStockBl; }
    }
}

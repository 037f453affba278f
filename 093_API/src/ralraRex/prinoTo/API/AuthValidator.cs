/*
 * Checks user name and password credentials by looking the password up as a stored hash through
 * PrinoToApiBl. On success the found user becomes the current thread principal; otherwise Validate
 * throws.
 */
using System;
using System.IdentityModel.Selectors;
using System.Security.Principal;
using System.Threading;
using ralraRex.prinoTo.API.DAL;

namespace ralraRex.prinoTo.API
{
    public class SecurityTokenValidationException : Exception
    {
        public SecurityTokenValidationException(string error) : 
            base(error)
        {
        }
    }

    public class AuthValidator: UserNamePasswordValidator
    {
        /// <summary>
        /// A false result becomes an exception, because this validator signals rejection only by
        /// throwing.
        /// </summary>
        public override void Validate(string userName, string password)
        {
            if (!AuthenticateUser(userName, password))
            {
                throw new SecurityTokenValidationException("Пользователь не найден или неверный пароль");
            }
        }

        private readonly PrinoToApiBl _prinoToApibl = new PrinoToApiBl();

        public bool AuthenticateUser(string userName, string password)
        {
            // Only the literal user name "hashcode" is accepted; any other name returns false
            // without a lookup.
            if (userName == "hashcode")
            {
                try
                {
                    var user = _prinoToApibl.GetUserByPasswordHash(password);
                    if (user != null)
                    {
                        var identity = new GenericIdentity(user.Name, "user");
                        // The principal gets a null role list, so it carries no roles.
                        var principal = new GenericPrincipal(identity, null);
                        Thread.CurrentPrincipal = principal;
                        return true;
                    }
                }
                catch (Exception e)
                {
                    // Lookup errors are logged and treated as a failed login rather than
                    // propagated.
                    Logger.Error(e);
                }
            }

            return false;
        }
    }
}

/*
 * Validation failure that carries only a message; the HTTP code, error id and reply stay null.
 */
using System;

namespace ralraRex.AtolOnline.API
{
    [Serializable]
    public class UserDataValidationException : AtolOnlineApiExcepion
    {
        public UserDataValidationException(string errorMessage)
            : base(errorMessage)
        {
        }
    }
}

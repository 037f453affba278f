/*
 * Builds a validation error for an OKDP object whose NAME equals an empty string. In that case the
 * message says no name is given. For any other NAME, no message is set.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Dictionary.BusinessObjects;

namespace ralraRex.Dictionary.Client.OKDP.Validation
{
    /// <summary>
    /// Ошибка валидации: некорректное наименование объекта.
    /// </summary>
    class InvalidNameValidationError : BaseValidationError
    {
        public InvalidNameValidationError(OKDPObject obj)
        {
            if (obj.NAME == string.Empty)
            {
                _message = "Не задано наименование.";
            }
        }
    }
}

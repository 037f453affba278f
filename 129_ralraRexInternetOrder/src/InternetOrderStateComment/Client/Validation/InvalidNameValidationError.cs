/*
 * Flags a comment object whose NAME is missing: the constructor sets _message only when NAME is
 * null or empty, and otherwise leaves it untouched.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.InternetOrder.InternetOrderStateComment.BusinessObjects;

namespace ralraRex.InternetOrder.InternetOrderStateComment.Client.Validation
{
    /// <summary>
    /// Проверка на наличие имени
    /// </summary>
    class InvalidNameValidationError : BaseValidationError
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="item">Проверяемый объект</param>
        public InvalidNameValidationError(BusinessObjects.InternetOrderStateComment item)
        {
            // A name made only of spaces passes this check, because IsNullOrEmpty does not trim.
            if (string.IsNullOrEmpty(item.NAME))
            {
                _message = "Не задано имя";
            }
        }
    }
}

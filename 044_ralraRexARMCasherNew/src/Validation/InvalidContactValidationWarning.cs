using ralraRex.ARMCommon.Config;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.ARMCasherNew.Validation
{
    /// <summary>
    /// Контактные данные электронного кошелька аптеки не указаны в БД.
    /// </summary>
    internal class InvalidContactValidationWarning : BaseValidationWarning
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="InvalidContactValidationWarning"/>.
        /// </summary>
        /// <param name="contact">
        /// Контактные данные электронного кошелька аптеки.
        /// </param>
        public InvalidContactValidationWarning(string contact)
        {
            // Null, empty or whitespace-only contact sets the warning; otherwise _message is left
            // unset.
            if (string.IsNullOrEmpty((contact ?? string.Empty).Trim()))
            {
                _message = "Не заполнены контактные данные";
            }
        }
    }
}

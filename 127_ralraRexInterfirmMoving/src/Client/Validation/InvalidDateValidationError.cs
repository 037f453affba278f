/*
 * Errors when a movement request's DOC_DATE is unset or lies outside the SQL datetime range.
 */
using System.Data.SqlTypes;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.InterfirmMoving.Server;

namespace ralraRex.InterfirmMoving.Client.Validation
{
    internal class InvalidDateValidationError : BaseValidationError
    {
        public InvalidDateValidationError(MOVEMENT_REQUEST obj)
        {
            if (DateEmpty(obj.DOC_DATE))
            {
                _message = "Не указана дата документа";
            }
        }

        /// <summary>
        /// An unset DateTime lies below SqlDateTime.MinValue, so it counts as empty.
        /// </summary>
        public static bool DateEmpty(System.DateTime dateTime)
        {
            return dateTime <= SqlDateTime.MinValue.Value || dateTime >= SqlDateTime.MaxValue.Value;
        }
    }
}

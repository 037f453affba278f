/*
 * Flags a movement request whose BEST_BEFORE limit is not set.
 */
using System;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.InterfirmMoving.Server;

namespace ralraRex.InterfirmMoving.Client.Validation
{
    internal class InvalidBestBeforeValidationError : BaseValidationError
    {
        public InvalidBestBeforeValidationError(MOVEMENT_REQUEST obj)
        {
            if (DateEmpty(obj.BEST_BEFORE))
            {
                _message = "Не указана дата Ограничение на СГ";
            }
        }

        /// <summary>
        /// A date counts as empty at or beyond either end of SqlDateTime's range. An unset DateTime
        /// (MinValue) lies below that range and so counts as empty.
        /// </summary>
        public static bool DateEmpty(DateTime dateTime)
        {
            return dateTime <= System.Data.SqlTypes.SqlDateTime.MinValue.Value || dateTime >= System.Data.SqlTypes.SqlDateTime.MaxValue.Value;
        }
    }
}

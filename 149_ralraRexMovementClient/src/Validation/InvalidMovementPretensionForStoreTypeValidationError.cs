using ralraRex.CommonEx.Base.Validation;
using ralraRex.MetaData.Client;
using ralraRex.Movement.BusinessObjects;
using System;
using System.Data.SqlTypes;

namespace ralraRex.Movement.Client.Validation
{

    /// <summary>
    /// Провека на не указаание типа претензии
    /// </summary>
    internal class InvalidMovementPretensionForStoreTypeValidationError : BaseValidationError
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public InvalidMovementPretensionForStoreTypeValidationError(MOVEMENT obj, DataRowItem[] storeTypes)
        {
            // Типы складов не заданы
            if (storeTypes == null || storeTypes.Length == 0)
                return;

            // Тип претензии заполнен
            if (obj.ID_CLAIM_TYPE_GLOBAL != Guid.Empty)
                return;

            // The claim type is required only when the destination warehouse type matches one of
            // the configured codes.
            bool needClaimType = false;
            foreach (var it in storeTypes)
            {
                if (obj.STORE_TO_TYPE != it.Code)
                    continue;

                needClaimType = true;
                break;
            }

            if (needClaimType)
                _message = "Поле 'Тип претензии' не заполнено";
        }

        /// <summary>
        /// Проверяет, является ли дата пустой
        /// </summary>
        /// <param name="dateTime">Дата</param>
        /// <returns>Флаг пустой даты</returns>
        public static bool DateEmpty(DateTime dateTime)
            => dateTime <= SqlDateTime.MinValue.Value || dateTime >= SqlDateTime.MaxValue.Value;
    }
}

using ralraRex.CommonEx.Base.Validation;
using ralraRex.SupplierDataCheck.Interfaces;
using ralraRex.SupplierDataCheck.SupplierDataCheck;
using ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic;
using System;
using System.Resources;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck
{
    /// <summary>
    /// Ошибка проверки документа при его загрузке
    /// </summary>
    public class SupplierDataCheckValidationError : BaseSummaryValidationError
    {
        /// <summary>
        /// This is the check whose logic produced the message.
        /// </summary>
        private readonly SUPPLIER_DATA_CHECK _check;

        /// <summary>
        /// Инициализирует новый экземпляр класса SupplierDataCheckValidationError
        /// </summary>
        /// <param name="environment">Окружение проверки</param>
        /// <param name="item">Проверяемый документ или её позиция</param>
        /// <param name="check">Контрол проверки</param>
        /// <param name="state">Состояние валидации документа</param>
        /// <param name="cache">Кеш сущностей</param>
        public SupplierDataCheckValidationError(ISupplierDataCheckEnvironment environment, ISupplierDataCheckItem item, 
            SUPPLIER_DATA_CHECK check, SupplierDataCheckValidationState state, IEntityCache cache)
        {
            _check = check;
            try
            {
                // Reading Parameters may build and initialize the parameter set on first use. A
                // NotSupportedException from the logic leaves both messages null, and other
                // exceptions propagate.
                check.Parameters.CheckLogic.Check(environment, item, state, cache, out _message, out _summaryMessage);
            }
            catch (NotSupportedException)
            {
                _message = null;
                _summaryMessage = null;
            }
        }

        /// <summary>
        /// Получает контрол проверки
        /// </summary>
        public SUPPLIER_DATA_CHECK Check { get { return _check; } }
    }
}

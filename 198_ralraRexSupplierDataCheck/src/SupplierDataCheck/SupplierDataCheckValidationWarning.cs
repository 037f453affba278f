using ralraRex.CommonEx.Base.Validation;
using ralraRex.SupplierDataCheck.Interfaces;
using ralraRex.SupplierDataCheck.SupplierDataCheck;
using ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic;
using System;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck
{
    /// <summary>
    /// Предупреждение проверки документа при его загрузке
    /// </summary>
    public class SupplierDataCheckValidationWarning : BaseSummaryValidationWarning
    {
        /// <summary>
        /// This is the check whose logic produced the message.
        /// </summary>
        private readonly SUPPLIER_DATA_CHECK _check;

        /// <summary>
        /// Инициализирует новый экземпляр класса SupplierDataCheckValidationWarning
        /// </summary>
        /// <param name="environment">Окружение проверки</param>
        /// <param name="item">Проверяемый документ или её позиция</param>
        /// <param name="check">Контрол проверки</param>
        /// <param name="state">Состояние валидации документа</param>
        /// <param name="cache">Кеш сущностей</param>
        public SupplierDataCheckValidationWarning(ISupplierDataCheckEnvironment environment, ISupplierDataCheckItem item,
            SUPPLIER_DATA_CHECK check, SupplierDataCheckValidationState state, IEntityCache cache, bool recognizeAsBlocking = false)
        {
            _check = check;
            // The blocking flag is set before the logic runs and does not depend on whether the
            // check succeeds.
            RecognizeAsBlocking = recognizeAsBlocking;
            try
            {
                // A NotSupportedException leaves both messages null, and any other exception
                // escapes the constructor.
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

        /// <summary>
        /// Признак того, что предупреждение следует считать блокирующим
        /// </summary>
        public bool RecognizeAsBlocking { get; private set; }
    }
}

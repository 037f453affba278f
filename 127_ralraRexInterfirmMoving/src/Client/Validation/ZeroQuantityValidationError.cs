/*
 * Builds one message line for each item whose QUANTITY is zero or negative and joins the lines
 * into _message. A short _summaryMessage is set only when at least one line was added. A null
 * moving throws ArgumentNullException before any item is read.
 */
using System;
using System.Text;
using ralraRex.InterfirmMoving.Server;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.InterfirmMoving.Client.Validation
{
    /// <summary>
    /// Ошибки валидации связанные с нулевым колчеством для таблицы товаров документа межаптечного перемещения.
    /// </summary>
    class ZeroQuantityValidationError : BaseSummaryValidationError
    {
        public ZeroQuantityValidationError(ralraRex.InterfirmMoving.Server.INTERFIRM_MOVING moving)
        {
            if (moving == null)
            {
                throw new ArgumentNullException("moving");
            }

            var errorMessage = new StringBuilder();
            foreach (var item in moving.Items)
            {
                // Negative amounts are rejected as well as zero, so -1 and 0 each produce a line.
                if (item.QUANTITY <= 0)
                {
                    errorMessage.AppendLine(
                        string.Format("Количество '{0}' должно быть больше нуля.", item.GOODS_NAME));
                }
            }

            _message = errorMessage.ToString();

            // With no offending items, StringBuilder gives an empty string, and the summary stays
            // unset.
            if (!string.IsNullOrEmpty(_message))
            {
                _summaryMessage = "Для некоторых строк количество товара меньше или равно нулю.";
            }
        }
    }
}

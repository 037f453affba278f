using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Movement.BusinessObjects;

namespace ralraRex.Movement.Client.Forms
{
    /// <summary>
    /// Валидатор КИЗ для строки перемещения
    /// </summary>
    public class KizDisassemblingValidation : IKizItemValidation
    {
        /// <summary>
        /// Текущая строка документа
        /// </summary>
        private readonly MOVEMENT_ITEM _item;

        /// <summary>
        /// Делаем {ctor} видимым
        /// </summary>
        public KizDisassemblingValidation(MOVEMENT_ITEM item)
        {
            // The line is kept so that the quantity check can read its IS_KIZ flag at validation
            // time.
            _item = item;
        }

        /// <summary>
        /// Валидируем ответы
        /// </summary>
        /// <param name="kizItem">Элемент</param>
        /// <returns>Результат валидации либо NULL</returns>
        public KizItemValidation Validate(KizItem kizItem)
            => KizItemValidation.Error(string.Empty);


        /// <summary>
        /// Валидируем ответы
        /// </summary>
        /// <param name="kizItem">Элемент</param>
        /// <param name="propertyName">Имя свойства</param>
        /// <returns>Результат валидации либо NULL</returns>
        public KizItemValidation Validate(KizItem kizItem, string propertyName)
        {
            // Only the QUANTITY property is checked; for any other property null is returned,
            // meaning no result.
            switch (propertyName)
            {
                case "QUANTITY":
                    // When the quantity is sufficient this passes an empty text to Error, so an
                    // empty message means no error.
                    return KizItemValidation.Error(GetErrorQuantity(kizItem));

                default:
                    return null;
            }
        }

        /// <summary>
        /// Ошибка при недостаточном количестве товара
        /// </summary>
        /// <param name="kizItem">КИЗ</param>
        /// <returns>Текст ошибки либо пустая строка</returns>
        private string GetErrorQuantity(KizItem kizItem)
            => _item.IS_KIZ && kizItem.DENOMINATOR > 1 && kizItem.REMAIN < kizItem.QUANTITY
                 ? "Недостаточно товара на складе"
                 : string.Empty;
    }
}

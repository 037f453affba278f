using System;

namespace ralraRex.ActDeduction.Client.NEW.Client {
    /// <summary>
    /// Исключение срабатывающее когда не было загруженно тело основания
    /// </summary>
    public class EditObjectLoadNullException : Exception {
        /// <summary>
        /// Конструктор
        /// </summary>
        public EditObjectLoadNullException()
            : base("Не выбран документ-основание: документ не будет создан") {

        }
    }
}

using System;

namespace ralraRex.ActDeduction.Client.NEW.Client {
    /// <summary>
    /// Исключение срабатывающее при попытке вернуть в торговый зал разукомплектованный маркированный товар
    /// </summary>
    public class EditObjectdisassemblingKizException : Exception {
        /// <summary>
        /// Конструктор
        /// </summary>
        public EditObjectdisassemblingKizException()
            : base("Нельзя вернуть в оборот разукомплектованный маркированный товар") {

        }
    }
}

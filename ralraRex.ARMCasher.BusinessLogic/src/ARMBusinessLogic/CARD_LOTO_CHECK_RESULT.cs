using System;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Результат проверки лотерейной карты по чеку: группа товаров и сколько товаров группы в чеке.
    /// </summary>
    public class CARD_LOTO_CHECK_RESULT
    {
        /// <summary>Название группы товаров карты.</summary>
        public string Name { get; set; }

        /// <summary>Число товаров группы в чеке.</summary>
        public int CoCount { get; set; }

        /// <summary>Рейтинг (баллы) группы.</summary>
        public decimal Rating { get; set; }
    }
}

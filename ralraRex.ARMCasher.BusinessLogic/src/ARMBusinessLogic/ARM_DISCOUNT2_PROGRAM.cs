using System;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Программа дисконтирования кассы и служебные программы, скидки которых рассчитывает не
    /// сервер скидок, а сама касса или внешняя система (их глобальные идентификаторы).
    /// </summary>
    public class ARM_DISCOUNT2_PROGRAM : DISCOUNT2_PROGRAM
    {
        /// <summary>Округление суммы чека.</summary>
        public static readonly Guid RoundingDiscountGUID = new Guid("3b8e5c71-9a0f-4d2e-8c1b-6f4a2d9e0c11");

        /// <summary>Программа лояльности SailPlay.</summary>
        public static readonly Guid SailPlayDiscountGUID = new Guid("3b8e5c71-9a0f-4d2e-8c1b-6f4a2d9e0c12");

        /// <summary>Программа лояльности Mindbox.</summary>
        public static readonly Guid MindboxDiscountGUID = new Guid("3b8e5c71-9a0f-4d2e-8c1b-6f4a2d9e0c13");

        /// <summary>Мобильная скидка (DiscountMobile).</summary>
        public static readonly Guid DiscountMobileDiscountGUID = new Guid("3b8e5c71-9a0f-4d2e-8c1b-6f4a2d9e0c14");

        /// <summary>Программа производителя AstraZeneca.</summary>
        public static readonly Guid AstraZenecaDiscountGUID = new Guid("3b8e5c71-9a0f-4d2e-8c1b-6f4a2d9e0c15");

        /// <summary>Карта программы (номер, по которому карта найдена).</summary>
        public string CARD_NUMBER { get; set; }
    }
}

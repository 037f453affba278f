using System;
using System.Collections.Generic;
using ralraRex.Loyalty;

namespace ralraRex.ARMCasher.Loyalty
{
    /// <summary>
    /// Программы лояльности, с которыми работала касса (последняя подключённая к чеку программа
    /// каждого вида), и правила их совместимости со скидками чека.
    /// </summary>
    public static partial class LoyaltyProgManager
    {
        private static readonly Dictionary<LoyaltyType, ILoyaltyProgram> KnownPrograms = new Dictionary<LoyaltyType, ILoyaltyProgram>();

        /// <summary>Запоминает программу, подключённую к чеку (её правила совместимости).</summary>
        public static void RememberProgram(ILoyaltyProgram program)
        {
            if (program == null)
                return;
            lock (KnownPrograms)
                KnownPrograms[program.LoyaltyType] = program;
        }

        private static ILoyaltyProgram FindProgram(LoyaltyType loyaltyType)
        {
            ILoyaltyProgram program;
            lock (KnownPrograms)
                return KnownPrograms.TryGetValue(loyaltyType, out program) ? program : null;
        }

        /// <summary>
        /// Совместима ли программа лояльности вида loyaltyType со скидкой (программой, картой, типом
        /// карты, другой программой лояльности) id. Пустой id — скидки нет; программа того же вида
        /// совместима сама с собой; об остальном отвечает сама программа (IsCompatibleTo), а пока
        /// программа этого вида к чекам не подключалась, ограничений совместимости нет.
        /// </summary>
        public static bool IsCompatible(LoyaltyType loyaltyType, Guid id)
        {
            if (id == Guid.Empty)
                return true;
            ILoyaltyProgram program = FindProgram(loyaltyType);
            if (program == null || program.IdGlobal == id)
                return true;
            return program.IsCompatibleTo(id);
        }

        /// <summary>
        /// Название скидки программы лояльности в чеке: название карты, иначе название программы
        /// этого вида, иначе вид программы.
        /// </summary>
        public static string GetLoyaltyProgramName(LoyaltyType loyaltyType, LoyaltyCard card)
        {
            if (card != null && !string.IsNullOrWhiteSpace(card.DCT_NAME))
                return card.DCT_NAME;
            ILoyaltyProgram program = FindProgram(loyaltyType);
            if (program != null && !string.IsNullOrWhiteSpace(program.Name))
                return program.Name;
            return loyaltyType.ToString();
        }

        /// <summary>
        /// Баллы программы уже списываются скидкой: у её карты задана сумма скидки (такая программа
        /// не пересчитывает заказ заново).
        /// </summary>
        public static bool IsUsedAsDiscount(ILoyaltyProgram program)
        {
            LoyaltyCard card = program == null ? null : program.GetLoyaltyCard() as LoyaltyCard;
            return card != null && card.DiscountSum > 0;
        }
    }
}

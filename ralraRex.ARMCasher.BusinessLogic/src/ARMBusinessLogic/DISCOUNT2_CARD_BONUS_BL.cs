using System;
using System.Linq;
using ralraRex.CommonEx;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Движение бонусов по бонусным картам (DISCOUNT2_CARD_BONUS): списанные в оплату чека бонусы
    /// (BONUS_REMOVE, как у карты в чеке).
    /// </summary>
    public static class DISCOUNT2_CARD_BONUS_BL
    {
        /// <summary>Бонусов списано в оплату чека idChequeGlobal (0 — не списывали).</summary>
        public static decimal GetBonusPaid(Guid idChequeGlobal)
        {
            ServerType serverType = MultiServerBL.OnlineState == OnlineState.Online ? ServerType.Server : ServerType.Local;
            return ArmDb.Query<decimal?>(serverType,
                "SELECT SUM(BONUS_REMOVE) FROM DISCOUNT2_CARD_BONUS WHERE ID_CHEQUE_GLOBAL = @idChequeGlobal",
                new { idChequeGlobal }).FirstOrDefault() ?? 0m;
        }
    }
}

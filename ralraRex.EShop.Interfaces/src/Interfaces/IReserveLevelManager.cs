using ralraRex.EShop.Interfaces.Interfaces.Reserve;

namespace ralraRex.EShop.Interfaces.Interfaces
{
    /// <summary>
    /// Уровни резервирования заказа: следующий уровень после данного, null — уровней больше нет.
    /// </summary>
    public interface IReserveLevelManager
    {
        ReserveLevel GetNextLevel(int previousLevel, IOrder order);
    }
}

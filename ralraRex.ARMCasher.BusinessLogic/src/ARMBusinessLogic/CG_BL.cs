using ralraRex.ARMCommon;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Источник данных окон категорийных групп (данные групп и их товаров окна берут из кэшей
    /// кассы).
    /// </summary>
    public class CG_BL : IBaseModel
    {
    }
}

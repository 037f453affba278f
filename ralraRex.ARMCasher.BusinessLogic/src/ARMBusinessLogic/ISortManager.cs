using System;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Строка, сортируемая по сроку годности: BEST_BEFORE_SORT — ключ сортировки (строки без срока
    /// получают DateTime.MaxValue и идут в конец).
    /// </summary>
    public interface ISortManager
    {
        DateTime BEST_BEFORE { get; set; }

        DateTime BEST_BEFORE_SORT { get; set; }
    }
}

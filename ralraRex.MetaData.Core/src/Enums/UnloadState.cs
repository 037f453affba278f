/*
 * Unload states with explicit numeric values, each carrying a Russian display text in its
 * Description attribute.
 */
using System.ComponentModel;

namespace ralraRex.MetaData.Core.Enums
{
    /// <summary>
    /// Состояние выгрузки: выдачи товара роботом-склада и передачи чека или рецепта.
    /// </summary>
    public enum UnloadState
    {
        [Description("Выгрузка не требуется")]
        NotRequired = 0,

        [Description("Требуется выгрузка")]
        Required = 1,

        [Description("Готов к выгрузке")]
        Ready = 2,

        /// <summary>
        /// Start and InProgress share one display text, as do Finished and UNLOADED, so a lookup by
        /// text cannot tell either pair apart.
        /// </summary>
        [Description("Выгружается")]
        Start = 3,

        [Description("Выгружается")]
        InProgress = 4,

        [Description("Выгружено")]
        Finished = 5,

        [Description("Выгружено")]
        UNLOADED = 6,

        [Description("Ошибка выгрузки")]
        Error = 7,

        [Description("Ошибка робота")]
        RobotError = 8,

        [Description("Не собрано")]
        NotPicked = 9,

        [Description("Рецепт собирается")]
        RecipeProcessPicking = 10,

        [Description("Рецепт собран")]
        RecipeOk = 11,

        [Description("Собрано после ошибки")]
        PostFailOk = 12,

        [Description("Ожидает отправки")]
        WaitingToSent = 13,

        [Description("Не выгружено")]
        NotExported = 14,

        [Description("EHU")]
        EHU = 15
    }
}

namespace ralraRex.ARMCommon
{
    /// <summary>
    /// Состояние позиции чека, продаваемой по электронному рецепту.
    /// </summary>
    public enum RetailRecipeState
    {
        /// <summary>Рецепт не определён.</summary>
        INDEFINITE = 0,

        /// <summary>Позиция выбрана для отпуска по рецепту.</summary>
        SELECTED = 1,

        /// <summary>Позиция не выбрана для отпуска по рецепту.</summary>
        UNSELECTED = 2,

        /// <summary>Позиция будет продана по рецепту.</summary>
        WillBeSold = 3,

        /// <summary>Рецепт готов к погашению.</summary>
        ReadyToRelease = 4,

        /// <summary>Позиция не по рецепту (состояние новой позиции).</summary>
        NON_RECIPE = 5
    }
}

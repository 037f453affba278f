namespace ralraRex.SyvoVexAPI.Common.Enums
{
    using System.ComponentModel;

    public enum EProc
    {
        SALE
    }

    /// <summary>
    /// The names go to the server as state codes through ToString, so renaming a member changes the
    /// request.
    /// </summary>
    public enum ERecipeState
    {
        [Description("Утвержден")]
        ACPT,     // Утвержден - результат подписания

        [Description("Частично обеспечен")]
        PARTIAL_PROVIDED, // Частично обеспечен

        [Description("Обеспечен")]
        PROVIDED,  // Обеспечен - результат подтверждения реализации
        [Description("Обеспечен")]
        Completed = PROVIDED // синоним: курс рецепта завершен продажей
    }
    
    /// <summary>
    /// The value equals the HTTP OK code.
    /// </summary>
    public enum EStatus
    {
        [Description("success")]
        Success = 200
    }
}

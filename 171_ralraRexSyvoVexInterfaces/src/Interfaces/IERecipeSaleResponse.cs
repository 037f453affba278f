namespace ralraRex.SyvoVex.Interfaces.Interfaces
{
    /// <summary>
    /// Ответ на продажу по рецепту: только блок ошибки.
    /// </summary>
    public interface IERecipeSaleResponse : IERecipeErrorResponse
    {
    }
}

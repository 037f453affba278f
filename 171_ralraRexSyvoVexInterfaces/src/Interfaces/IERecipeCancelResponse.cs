namespace ralraRex.SyvoVex.Interfaces.Interfaces
{
    /// <summary>
    /// Ответ на отмену рецепта: только блок ошибки.
    /// </summary>
    public interface IERecipeCancelResponse : IERecipeErrorResponse
    {
    }
}

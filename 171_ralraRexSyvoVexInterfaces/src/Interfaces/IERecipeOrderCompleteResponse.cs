namespace ralraRex.SyvoVex.Interfaces.Interfaces
{
    /// <summary>
    /// Ответ на завершение заказа по рецепту: только блок ошибки.
    /// </summary>
    public interface IERecipeOrderCompleteResponse : IERecipeErrorResponse
    {
    }
}

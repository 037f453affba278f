namespace ralraRex.SyvoVex.Interfaces.Interfaces
{
    /// <summary>
    /// Ответ на закрытие курса отпуска: только блок ошибки.
    /// </summary>
    public interface IERecipeCloseCourseSaleResponse : IERecipeErrorResponse
    {
    }
}

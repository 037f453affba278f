namespace ralraRex.Request.Calculation.Client
{
    /// <summary>
    /// Параметр, который сам выполняет расчёт над заявкой после загрузки её строк.
    /// </summary>
    public interface ICalculatableParam
    {
        void Calculate(BusinessObjects.REQUEST_CALCULATION request, out string errorMessage);
    }
}

namespace ralraRex.Kiz.Extensions.Traces
{
    /// <summary>
    /// Ошибка регистрации отпуска по льготному рецепту в ГИС "Маркировка".
    /// </summary>
    public class GTINRegisterRecipeEventFault : GTINFault
    {
        public GTINRegisterRecipeEventFault()
            : base("Ошибка регистрации отпуска по льготному рецепту в ГИС \"Маркировка\"")
        {
        }
    }
}

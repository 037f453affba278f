namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Параметр, с которым таблица вызывает действие IPluginGridActionEx. Конкретный повод
    /// вызова задаёт наследник (например, GridActionParameterDrawCell).
    /// </summary>
    public class GridActionParameter
    {
    }
}

namespace ralraRex.ARMBusinessLogic.Interfaces
{
    /// <summary>
    /// Строка таблицы, которая держит объект (например, партию) и отдаёт его.
    /// </summary>
    public interface IObjectHoder<T>
    {
        T GetObject();
    }
}

namespace ralraRex.Kiz.Extensions.Bases
{
    /// <summary>
    /// Получение служб из контейнера программы.
    /// </summary>
    public interface IResolver
    {
        T Resolve<T>();
    }
}

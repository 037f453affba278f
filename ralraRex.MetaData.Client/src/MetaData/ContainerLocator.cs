using MugenInjection.Interface;

namespace ralraRex.MetaData
{
    /// <summary>
    /// Контейнер зависимостей программы; его задаёт запуск программы.
    /// </summary>
    public static class ContainerLocator
    {
        public static IInjector Container { get; set; }
    }
}

namespace ralraRex.Kiz.Extensions.Bases
{
    /// <summary>
    /// Типизированный доступ к параметру командной строки или настройке: имя параметра - имя типа
    /// <typeparamref name="T"/> (например Kz&lt;Install&gt;.Is, Kz&lt;GTINKzHost&gt;.As).
    /// Значение берется из командной строки (<see cref="KzArguments"/>), затем из appSettings и
    /// connectionStrings файла конфигурации, затем из значения по умолчанию типа-настройки.
    /// </summary>
    public static class Kz<T>
    {
        /// <summary>
        /// Значение параметра в виде строки; null - не задан.
        /// </summary>
        public static string As
        {
            get { return KzArguments.Value(typeof(T)); }
        }

        /// <summary>
        /// Параметр задан: указан в командной строке или имеет непустое значение в настройках.
        /// </summary>
        public static bool Is
        {
            get { return KzArguments.IsSet(typeof(T)); }
        }
    }
}

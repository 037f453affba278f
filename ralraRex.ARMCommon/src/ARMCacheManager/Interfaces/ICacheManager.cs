namespace ralraRex.ARMCacheManager.Interfaces
{
    /// <summary>
    /// Хранилище кэшей рабочего места по ключу.
    /// </summary>
    public interface ICacheManager
    {
        /// <summary>Значение по ключу; false — в кэше его нет (или оно другого типа).</summary>
        bool TryGetValue<T>(string key, out T value);

        void Set<T>(string key, T value);

        void Remove(string key);
    }
}

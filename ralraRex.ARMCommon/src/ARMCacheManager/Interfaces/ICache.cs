namespace ralraRex.ARMCacheManager.Interfaces
{
    /// <summary>
    /// Кэш одного набора данных: GetCache отдаёт закэшированное (загружая при промахе), SetCache
    /// загружает данные заново и кладёт в кэш.
    /// </summary>
    public interface ICache<T>
    {
        T GetCache();

        void SetCache();
    }
}

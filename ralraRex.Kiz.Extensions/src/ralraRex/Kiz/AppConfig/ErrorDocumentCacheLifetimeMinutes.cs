namespace ralraRex.Kiz.AppConfig
{
    /// <summary>
    /// Время хранения документа в кеше ошибок загрузки, минут.
    /// </summary>
    public class ErrorDocumentCacheLifetimeMinutes : ConfigSetting<int>
    {
        public ErrorDocumentCacheLifetimeMinutes()
            : base(60)
        {
        }
    }
}

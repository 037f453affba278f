namespace ralraRex.Kiz.Extensions.Bases
{
    /// <summary>
    /// HTTP-запрос с синхронным получением ответа.
    /// </summary>
    public class KzRestRequest : RestRequestEx<KzRestRequest>
    {
        public KzRestRequest(string url) : base(url)
        {
        }

        /// <summary>Выполнить запрос методом <paramref name="method"/> и вернуть текст ответа.</summary>
        public string Send(string method)
        {
            return GetData(method);
        }

        /// <summary>Начать запрос в фоне.</summary>
        public AsyncResponse SendEx(string method)
        {
            return GetDataExAsync(method);
        }
    }
}

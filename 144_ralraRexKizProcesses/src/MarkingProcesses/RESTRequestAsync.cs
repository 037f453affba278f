namespace ralraRex.Kiz.Processes.MarkingProcesses
{
    using System.Threading.Tasks;
    using ralraRex.Kiz.Extensions.Bases;

    /// <summary>
    /// HTTP-запрос к ГИС "Маркировка" или сервису eF, выполняемый в фоне: GET/POST/PUT возвращают
    /// задачу с текстом ответа, GetEx/PostEx - ответ, который заполнится по завершении.
    /// </summary>
    public class RESTRequestAsync : RestRequestEx<RESTRequestAsync>
    {
        public RESTRequestAsync(string url) : base(url)
        {
        }

        public Task<string> GET()
        {
            return Send("GET");
        }

        public Task<string> POST()
        {
            return Send("POST");
        }

        public Task<string> PUT()
        {
            return Send("PUT");
        }

        public AsyncResponse GetEx()
        {
            return GetDataExAsync("GET");
        }

        public AsyncResponse PostEx()
        {
            return GetDataExAsync("POST");
        }

        private Task<string> Send(string method)
        {
            return Task.Factory.StartNew(() => GetData(method));
        }
    }
}

/*
 * Exposes one method per HTTP verb, each passing its verb name as a string to a shared helper and
 * returning the response body as a Task of string; PostEx and GetEx instead return the base
 * class's AsyncResponse.
 */
using ralraRex.Kiz.Extensions.Bases;
using System.Threading.Tasks;

namespace ralraRex.Kiz.Processes.BaseProcesses
{
    public class RESTRequestAsync : RestRequestEx<RESTRequestAsync>
    {
        public RESTRequestAsync(string url) : base(url)
        {
        }

        /// <summary>
        /// The verb methods differ only in the string they pass, so GET() sends "GET" as the method
        /// argument to GetData.
        /// </summary>
        public Task<string> GET()
        {
            return this.GetDataAsync("GET");
        }

        public Task<string> POST()
        {
            return this.GetDataAsync("POST");
        }

        public Task<string> HEAD()
        {
            return this.GetDataAsync("HEAD");
        }

        public Task<string> OPTIONS()
        {
            return this.GetDataAsync("OPTIONS");
        }

        public Task<string> PUT()
        {
            return this.GetDataAsync("PUT");
        }

        public Task<string> PATCH()
        {
            return this.GetDataAsync("PATCH");
        }

        public Task<string> DELETE()
        {
            return this.GetDataAsync("DELETE");
        }

        public Task<string> TRACE()
        {
            return this.GetDataAsync("TRACE");
        }

        public Task<string> CONNECT()
        {
            return this.GetDataAsync("CONNECT");
        }

        /// <summary>
        /// Returns the AsyncResponse from GetDataExAsync as is, without awaiting it.
        /// </summary>
        public AsyncResponse PostEx()
        {
            var data = this.GetDataExAsync("POST");
            return data;
        }

        public AsyncResponse GetEx()
        {
            var data = this.GetDataExAsync("GET");
            return data;
        }

        private async Task<string> GetDataAsync(string method)
        {
            // The await only lets this method be async; the request runs through the non-awaited
            // GetData call with the given verb.
            await TaskEx.FromResult(true);
           
            var data = this.GetData(method);
            return data;
        }
    }
}

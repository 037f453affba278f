/*
 * WebClient that applies a per-request timeout given in seconds, multiplied by 1000 for
 * WebRequest, so 30 becomes 30000 ms.
 */
using System;
using System.Net;

namespace ralraRex.NortaVel
{
    public class TimeOutWebClient : WebClient
    {
        private int _timeout;

        public TimeOutWebClient(int timeout)
        {
            _timeout = timeout;
        }

        protected override WebRequest GetWebRequest(Uri address)
        {
            var request = base.GetWebRequest(address);
            request.Timeout = _timeout * 1000;
            return request;
        }
    }
}

/*
 * Exception that carries the service reply and, optionally, the HTTP status code and error id as
 * strings. The four-argument constructor chains to the two-argument one, so the reply is set
 * before the other two fields.
 */
using System;

namespace ralraRex.AtolOnline.API
{
    [Serializable]
    public class AtolOnlineApiExcepion : ApplicationException
    {
        public string HttpStatusCode { get; private set; }

        public string ErrorId { get; private set; }

        public ApiResult ApiResult { get; private set; }

        /// <summary>
        /// Leaves HttpStatusCode, ErrorId and ApiResult null.
        /// </summary>
        public AtolOnlineApiExcepion(string message)
            : base(message)
        {

        }

        public AtolOnlineApiExcepion(string message, ApiResult apiResult)
            : base(message)
        {
            ApiResult = apiResult;
        }

        public AtolOnlineApiExcepion(string message, string httpStatusCode, string errorId, ApiResult apiResult)
            : this (message, apiResult)
        {
            HttpStatusCode = httpStatusCode;
            ErrorId = errorId;
        }
    }
}

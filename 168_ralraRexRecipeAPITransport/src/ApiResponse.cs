/*
 * Error envelope carried as JSON between the transport layer and message formatting; a zero error
 * code counts as success.
 */
using System;

namespace ralraRex.RecipeAPI.Transport
{
    [Serializable]
    public class ApiResponse
    {
        public long ErrorCode { get; set; }

        public string ErrorMessage { get; set; }
        
        public string ErrorClass { get; set; }

        public bool Success => ErrorCode == 0;

        public string RequestId { get; set; }

        public string ApiSource { get; set; }

        public string ResponseBody { get; set; }
    }
}

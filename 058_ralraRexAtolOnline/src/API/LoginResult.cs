/*
 * Login response carrying the access token alongside the common ApiResult fields.
 */
using Newtonsoft.Json;

namespace ralraRex.AtolOnline.API
{
    public class LoginResult : ApiResult
    {
        [JsonProperty("token")]
        public string Token { get; set; }
    }
}

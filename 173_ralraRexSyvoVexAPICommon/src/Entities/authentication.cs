/*
 * Login and password sent to the service; Login travels under the JSON key "username".
 */
using Newtonsoft.Json;

namespace ralraRex.SyvoVexAPI.Common.Entities
{
    public class Authentication
    {
        [JsonProperty("username")]
        public string Login { get; set; }

        [JsonProperty("password")]
        public string Password { get; set; }
    }
}

/*
 * JSON body with username and password fields, both filled by the constructor.
 */
namespace ralraRex.SyvoVexAPI.Common.Requests
{
    using Newtonsoft.Json;
    
    public class LoginRequest
    {
        public LoginRequest(
            string username,
            string password)
        {
            Username = username;
            Password = password;
        }

        [JsonProperty("username")]
        public string Username { get; set; }

        [JsonProperty("password")]
        public string Password { get; set; }
    }
}

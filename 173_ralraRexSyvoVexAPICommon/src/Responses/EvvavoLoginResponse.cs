/*
 * Maps the login reply. LoginResponse adds to the shared SyvoVexApiResult fields a data object
 * with the token, full name, login, email and expiration. It also adds a message, an error flag, a
 * status code and a row count. Expiration stays a raw string, so any date parsing falls to the
 * caller.
 */
namespace ralraRex.SyvoVexAPI.Common.Responses
{
    using Newtonsoft.Json;

    public class LoginData
    {
        [JsonProperty("token")]
        public string Token { get; set; }
        [JsonProperty("fullName")]
        public string FullName { get; set; }
        [JsonProperty("login")]
        public string Login { get; set; }
        [JsonProperty("email")]
        public string Email { get; set; }
        [JsonProperty("expiration")]
        public string Expiration { get; set; }

    }

    public class LoginResponse : SyvoVexApiResult
    {
        [JsonProperty("data")]
        public LoginData Data { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("error")]
        public bool Error { get; set; }

        [JsonProperty("statusCode")]
        public int StatusCode { get; set; }

        [JsonProperty("rowCount")]
        public int RowCount { get; set; }
    }
}

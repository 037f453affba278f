/*
 * Request body for getting a session key. It carries code, password and signature as plain string
 * properties.
 */
using System;
namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Запрос ключа сессии
    /// </summary>
    [Serializable]
    public class mark_token_request
    {
        public string code { get; set; }

        public string password { get; set; }

        public string signature { get; set; }
    }
}

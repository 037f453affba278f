/*
 * Session key reply holding the token string and an int life_time, which reads 0 when the source
 * omits it.
 */
using System;
namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Ключ сессии
    /// </summary>
    [Serializable]
    public class mark_token_response
    {
        public string token { get; set; }

        public int life_time { get; set; }
    }
}

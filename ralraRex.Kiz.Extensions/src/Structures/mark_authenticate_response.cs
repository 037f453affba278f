/*
 * Serializable response with a single code string.
 */
using System;
namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Код аутентификации
    /// </summary>
    [Serializable]
    public class mark_authenticate_response
    {
        public string code { get; set; }
    }
}

/*
 * Serializable request body with four string fields, all null until set.
 */
using System;
namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Запрос кода аутентификации
    /// </summary>
    [Serializable]
    public class mark_authenticate_request
    {
        public string client_id { get; set; }

        public string client_secret { get; set; }

        public string user_id { get; set; }

        public string auth_type { get; set; }
    }
}

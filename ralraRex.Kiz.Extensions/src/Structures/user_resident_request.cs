/*
 * Registration data for a resident user: system id, public certificate text, name parts and email.
 * All are plain strings, with no checks.
 */
using System;
namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Регистрация пользователя-резидента
    /// </summary>
    [Serializable]
    public class user_resident_request
    {
        public string sys_id { get; set; }

        public string public_cert { get; set; }

        public string first_name { get; set; }

        public string last_name { get; set; }

        public string middle_name { get; set; }

        public string email { get; set; }
    }
}

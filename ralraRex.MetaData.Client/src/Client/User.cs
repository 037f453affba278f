using System;
using System.Data;
using ralraRex.MetaData.Core;

namespace ralraRex.MetaData.Client
{
    /// <summary>
    /// Пользователь программы (запись META_USER).
    /// </summary>
    [Serializable]
    public class User
    {
        public User()
        {
        }

        /// <summary>
        /// Читает пользователя из строки META_USER.
        /// </summary>
        public User(DataRow row)
        {
            Id_user_global = row.GetGuid("ID_USER");
            Id_user = Id_user_global.ToString();
            Id_interface = row.HasField("ID_INTERFACE") ? row.GetString("ID_INTERFACE") : null;
            Is_system = row.GetBool("IS_SYSTEM");
            Is_admin = row.GetBool("IS_ADMIN");
            Name = row.GetString("NAME");
            Full_name = row.GetString("FULL_NAME");
            Password_hash = row.GetString("PASSWORD_HASH");
            Xml_data = row.GetString("XML_DATA");
            Date_deleted = row.GetDate("DATE_DELETED");
            if (row.HasField("POSITION"))
                Position = row.GetString("POSITION");
            if (row.HasField("USER_NUM"))
                User_num = row.GetLong("USER_NUM");
        }

        /// <summary>Идентификатор пользователя (ID_USER) строкой.</summary>
        public string Id_user { get; set; }

        /// <summary>Идентификатор пользователя (ID_USER).</summary>
        public Guid Id_user_global { get; set; }

        /// <summary>Числовой код пользователя (USER_NUM).</summary>
        public long User_num { get; set; }

        /// <summary>Интерфейс (меню и панель), который получает пользователь.</summary>
        public string Id_interface { get; set; }

        public bool Is_system { get; set; }

        public bool Is_admin { get; set; }

        /// <summary>Логин.</summary>
        public string Name { get; set; }

        public string Full_name { get; set; }

        public string Password_hash { get; set; }

        /// <summary>Настройки пользователя в XML.</summary>
        public string Xml_data { get; set; }

        /// <summary>Дата блокировки; DateTime.MinValue - пользователь не заблокирован.</summary>
        public DateTime Date_deleted { get; set; }

        /// <summary>Должность.</summary>
        public string Position { get; set; }

        /// <summary>
        /// Хэш пароля так, как он хранится в META_USER: от логина и пароля вместе.
        /// </summary>
        public static string PasswordHash(string name, string password)
        {
            return Utils.Base64Hash((name ?? string.Empty) + (password ?? string.Empty));
        }

        public override string ToString()
        {
            return string.IsNullOrEmpty(Full_name) ? Name : string.Format("{0} ({1})", Name, Full_name);
        }
    }
}

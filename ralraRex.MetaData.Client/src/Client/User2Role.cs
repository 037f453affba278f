/*
 * A serializable record of one user's membership in a role. The three identifiers are held as Guid
 * strings and the membership flag as an int Value. The DataRow constructor fills them from
 * ID_USER2ROLE, ID_USER, ID_ROLE and VALUE through GetGuid and GetInt.
 */
using System;
using System.Data;
using ralraRex.MetaData.Core;

namespace ralraRex.MetaData.Client
{
    /// <summary>
    /// Включение пользователя в роль (запись META_USER2ROLE).
    /// </summary>
    [Serializable]
    public class User2Role
    {
        /// <summary>
        /// A parameterless constructor, so instances can be created empty and filled in property by
        /// property.
        /// </summary>
        public User2Role()
        {
        }

        public User2Role(DataRow row)
        {
            Id_user2role = row.GetGuid("ID_USER2ROLE").ToString();
            Id_user = row.GetGuid("ID_USER").ToString();
            Id_role = row.GetGuid("ID_ROLE").ToString();
            Value = row.GetInt("VALUE");
        }

        public string Id_user2role { get; set; }

        public string Id_user { get; set; }

        public string Id_role { get; set; }

        /// <summary>Больше нуля - пользователь в роли.</summary>
        public int Value { get; set; }
    }
}

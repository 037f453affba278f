/*
 * Serializable holder for one role record, filled either through its setters or directly from a
 * data row.
 */
using System;
using System.Data;
using ralraRex.MetaData.Core;

namespace ralraRex.MetaData.Client
{
    /// <summary>
    /// Роль пользователей (запись META_ROLE); права даются ролям.
    /// </summary>
    [Serializable]
    public class Role
    {
        public Role()
        {
        }

        public Role(DataRow row)
        {
            // The ID_ROLE column is read as a Guid and kept in its string form.
            Id_role = row.GetGuid("ID_ROLE").ToString();
            Name = row.GetString("NAME");
            Description = row.GetString("DESCRIPTION");
            Is_system = row.GetBool("IS_SYSTEM");
        }

        public string Id_role { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public bool Is_system { get; set; }

        public override string ToString()
        {
            // Returns Name, so list controls that display items through ToString show the role
            // name.
            return Name;
        }
    }
}

using System;
using ralraRex.MetaData.Core;

namespace ralraRex.BackupAgent
{
    public class ConfigAuthorization
    {
        private readonly SqlServerInstanceSettings _settings;

        public ConfigAuthorization(SqlServerInstanceSettings settings)
        {
            _settings = settings;
        }

        /// <summary>
        /// Reads one key per SqlServerSecurityMember, named by the enum value. Missing keys read as
        /// empty strings. The password is stored through Utils.Encrypt; one written before as plain
        /// text (no leading '=') reads as it is. Returns false when SqlServerSecurity.IsEmpty holds.
        /// </summary>
        public bool Get(SqlServerInstance inst, out SqlServerSecurity security)
        {
            security = new SqlServerSecurity();
            Array values = Enum.GetValues(typeof(SqlServerSecurityMember));
            foreach (SqlServerSecurityMember value in values)
            {
                string s = _settings.GetKey(inst, value.ToString());
                security[value] = value == SqlServerSecurityMember.Password ? Utils.Decrypt(s) : s;
            }
            return !SqlServerSecurity.IsEmpty(security);
        }

        public void Set(SqlServerInstance inst, SqlServerSecurity security)
        {
            // Null or empty security clears every member key instead of storing empty strings.
            if (security == null || SqlServerSecurity.IsEmpty(security))
            {
                Reset(inst);
                return;
            }
            Array values = Enum.GetValues(typeof(SqlServerSecurityMember));
            foreach (SqlServerSecurityMember value in values)
            {
                object o = security[value];
                // A null member is stored as an empty string, so its key stays present.
                string s = o == null ? string.Empty : o.ToString();
                _settings.SetKey(inst, value.ToString(), value == SqlServerSecurityMember.Password ? Utils.Encrypt(s) : s);
            }
        }

        public void Reset(SqlServerInstance inst)
        {
            Array values = Enum.GetValues(typeof(SqlServerSecurityMember));
            foreach (SqlServerSecurityMember value in values)
            {
                _settings.SetKey(inst, value.ToString(), null);
            }
        }
    }
}

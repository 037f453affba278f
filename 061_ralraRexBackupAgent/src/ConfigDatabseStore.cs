/*
 * Stores the databases chosen for a SQL Server instance as one comma-joined value under that
 * instance's "Database" key, reads it back as an array of names, and clears the key.
 */
using System.Text;

namespace ralraRex.BackupAgent
{
    public class ConfigDatabseStore
    {
        private readonly SqlServerInstanceSettings _settings;

        public ConfigDatabseStore(SqlServerInstanceSettings settings)
        {
            _settings = settings;
        }

        public void Set(SqlServerInstance inst, SqlServerDatabase[] databases)
        {
            var sb = new StringBuilder(string.Empty);
            foreach (SqlServerDatabase d in databases)
            {
                // A comma goes before every name but the first, so databases "a" and "b" store
                // "a,b"; an empty array stores an empty string.
                sb.AppendFormat("{0}{1}",
                    string.IsNullOrEmpty(sb.ToString()) ? string.Empty : ",", d.Name);
            }
            _settings.SetKey(inst, "Database", sb.ToString());
        }

        public string[] Get(SqlServerInstance inst)
        {
            string raw = _settings.GetKey(inst, "Database");
            // A missing or empty value gives an empty array rather than one empty name.
            if (string.IsNullOrEmpty(raw))
                return new string[0];
            return raw.Split(',');
        }

        public void Reset(SqlServerInstance inst)
        {
            _settings.SetKey(inst, "Database", null);
        }
    }
}

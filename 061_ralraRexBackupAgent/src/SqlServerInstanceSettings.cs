/*
 * Keeps several key=value pairs for one SQL Server instance in a single app setting named after
 * the instance, joined by ';'. Every read or write fetches and parses that whole string, and a
 * write then rebuilds and saves all of it, so keys set by other calls survive.
 */
using System.Collections.Generic;
using ralraRex.Hosts;

namespace ralraRex.BackupAgent
{
    public class SqlServerInstanceSettings
    {
        private readonly IAppSettings _manager;

        public SqlServerInstanceSettings(IAppSettings manager)
        {
            _manager = manager;
        }

        public void SetKey(SqlServerInstance inst, string key, string value)
        {
            string raw = _manager.GetValue(inst.InstanceName);
            Dictionary<string, string> dic = ParseKeys(raw);
            if (!dic.ContainsKey(key))
                dic.Add(key, string.Empty);
            dic[key] = value;
            // A null value deletes the key; adding it first makes this work whether or not the key
            // existed.
            if (value == null)
                dic.Remove(key);

            List<string> list = new List<string>();
            foreach (var kvp in dic)
            {
                string p = string.Format("{0}={1}", kvp.Key, kvp.Value);
                list.Add(p);
            }
            _manager.SetValue(inst.InstanceName, string.Join(";", list.ToArray()));
        }

        private Dictionary<string, string> ParseKeys(string settings)
        {
            var dic = new Dictionary<string, string>();
            if (settings == null)
                return dic;
            string[] props = settings.Split(';');
            foreach (string prop in props)
            {
                // Splitting only at the first '=' keeps any '=' inside a value, so "P==x" gives
                // key "P" and value "=x".
                string[] kp = prop.Split(new[] { '=' }, 2);
                // Segments without an '=' are dropped, and so are empty segments.
                if (kp.Length == 2)
                    dic.Add(kp[0], kp[1]);
            }
            return dic;
        }

        public string GetKey(SqlServerInstance inst, string key)
        {
            string raw = _manager.GetValue(inst.InstanceName);
            Dictionary<string, string> dic = ParseKeys(raw);
            // An absent key reads the same as a stored empty value.
            if (!dic.ContainsKey(key))
                return string.Empty;
            return dic[key];
        }
    }
}

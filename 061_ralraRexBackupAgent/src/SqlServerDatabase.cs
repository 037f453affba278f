/*
 * Wraps a database name and flags the four SQL Server system databases by exact, case-sensitive
 * match, so "Master" isn't counted as restricted.
 */
using System;

namespace ralraRex.BackupAgent
{
    [Serializable]
    public class SqlServerDatabase
    {
        private readonly string _name;

        public string Name
        {
            get { return _name; }
        }

        public SqlServerDatabase(string name)
        {
            _name = name;
        }

        public static bool IsRestricted(SqlServerDatabase d)
        {
            return d.Name == "master" || 
                d.Name == "tempdb" || 
                d.Name == "msdb" || 
                d.Name == "model";
        }
    }
}

/*
 * Pairs a root table name with a child table name; ObjectChildTablesTrigger_RootTable keeps one
 * per distinct pair to build its triggers.
 */
using ralraRex.MetaData.Core;

namespace ReplicationLib
{
    public class RootTableAndChildTable
    {
        string rootTableName;
        string childTableName;

        public string RootTableName
        {
            get { return rootTableName; }
            set { rootTableName = value; }
        }

        public string ChildTableName
        {
            get { return childTableName; }
            set { childTableName = value; }
        }
    }
}

/*
 * Holds one row of the document tree: a row id, the parent row's id and a table name normalized
 * with UtilsEx.Key when it is assigned. IMPORT_TABLE_BL links rows through Id_parent and removes
 * duplicates by Key2.
 */
using System;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.Replication;
using ralraRex.CommonEx;

namespace ReplicationLib.Client
{
    public class IMPORT_TABLE_ITEM
    {
        private Guid id_row;
        private Guid id_parent;
        private string table_name;

        public override string ToString()
        {
            return String.Format("{0}, id={1}, p={2}", table_name, id_row, id_parent);
        }

        public Guid Id_row
        {
            get { return id_row; }
            set { id_row = value; }
        }

        public Guid Id_parent
        {
            get { return id_parent; }
            set { id_parent = value; }
        }
        /// <summary>
        /// Уникальный ключь, состоящй из пары идентификаторов
        /// </summary>
        public string Key2
        {
            // Ids a and b give "a$b"; the table name is not part of the key.
            get { return String.Format("{0}${1}", id_row, id_parent);}
        }

        public string Table_name
        {
            get { return table_name; }
            set { table_name = UtilsEx.Key( value); }
        }
    }
}

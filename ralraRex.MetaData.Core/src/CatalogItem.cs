using System;
using System.Collections;
using System.Data;

namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Узел каталога (группы в дереве): идентификатор, родитель и название.
    /// </summary>
    [Serializable]
    public class CatalogItem
    {
        private long id;
        private long parentId;
        private string name;

        public CatalogItem()
        {
        }

        public CatalogItem(long id, long parentId, string name)
        {
            this.id = id;
            this.parentId = parentId;
            this.name = name;
        }

        public long Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Родительский узел; 0 - корень.
        /// </summary>
        public long ParentId
        {
            get { return parentId; }
            set { parentId = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Узлы каталога из таблицы, в которой первая колонка - идентификатор, вторая -
        /// родитель, третья - название.
        /// </summary>
        public static ArrayList LoadList(DataTable table)
        {
            ArrayList list = new ArrayList();
            if (table == null)
                return list;
            foreach (DataRow row in table.Rows)
                list.Add(new CatalogItem(Utils.GetLong(row, 0), Utils.GetLong(row, 1), Utils.GetString(row, 2)));
            return list;
        }

        public override string ToString()
        {
            return name;
        }
    }
}

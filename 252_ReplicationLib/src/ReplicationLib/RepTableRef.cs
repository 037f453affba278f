/*
 * Holds one link from a parent replication table to another, remote table: a key field in the
 * parent is paired with a named remote table and its key field. The properties carry property-grid
 * attributes (category, display name, description, type converters), and Parent and Id are hidden
 * from the grid. The local table name is not stored; it is read from the parent each time.
 * Serialize writes the Id and the three field and table strings as child nodes, and Deserialize
 * reads them back under the same names.
 */
using System;
using System.Text;
using System.Xml;
using System.ComponentModel;
using ralraRex.MetaData.Core;

namespace ReplicationLib
{
    // Описывают общие и характерные свойства таблиц
    // для взаимосвязанных таблиц. Объект RepTable является родителем RepTableRef.
    public class RepTableRef
    {
        /// <summary>
        /// A parent is required because TableNameLocal reads it. A null parent throws here, so the
        /// getter can never meet a null parent.
        /// </summary>
        public RepTableRef(RepTable parent)
        {
            if (parent == null)
            {
                throw new Exception("Для RepTableRef не задан родитель RepTable");
            }

            this.parent = parent;
        }

        private RepTable parent = null;

        [Browsable(false)]
        public RepTable Parent
        {
            get { return parent; }
        }

        public override string ToString()
        {
            // With KeyFieldLocal "ParentId", TableNameRemote "Orders" and KeyFieldRemote
            // "OrderId", this gives "ParentId --> Orders.OrderId".
            return string.Format("{0} --> {1}.{2}", KeyFieldLocal, TableNameRemote, KeyFieldRemote);
        }

        /// <summary>
        /// Each new instance gets a fresh Guid. Deserialize replaces it with the stored one.
        /// </summary>
        private Guid id = Guid.NewGuid();

        [Browsable(false)]
        public Guid Id
        {
            get { return id; }
            set { id = value; }
        }

        private string tableNameRemote;
        [TypeConverter(typeof(SelectTableEditor))]
        [Category("Дочерняя таблица")]
        [DisplayName("Имя таблицы")]
        [Description("На эту таблицу имется ссылка")]
        public string TableNameRemote
        {
            get { return tableNameRemote; }
            set { tableNameRemote = value; }
        }

        private string keyFieldRemote;
        [Description("Поле для связи с родительской таблицей")]
        [TypeConverter(typeof(SelectFieldsRefRemote))]
        [Category("Дочерняя таблица")]
        [DisplayName("Поле для связи")]
        public string KeyFieldRemote
        {
            get { return keyFieldRemote; }
            set { keyFieldRemote = value; }
        }

        [Description("На эту таблицу имется ссылка")]
        [DisplayName("Имя таблицы")]
        [Category("Родительская таблица")]
        public string TableNameLocal
        {
            // This property has no backing field, so it is neither serialized nor restored. It
            // always reflects the parent's current TableName.
            get { return parent.TableName; }
        }

        private string keyFieldLocal;

        [DisplayName("Поле для связи")]
        [Description("Поле для связи с дочерней таблицей")]
        [TypeConverter(typeof(SelectRepTableField))]
        [Category("Родительская таблица")]
        public string KeyFieldLocal
        {
            get { return keyFieldLocal; }
            set { keyFieldLocal = value; }
        }

        public void Serialize(XmlNode root)
        {
            // These node names must match the names Deserialize reads. Renaming one side breaks
            // loading of saved data.
            Utils.AddNode(root, "Id", Id);
            Utils.AddNode(root, "KeyFieldRemote", KeyFieldRemote);
            Utils.AddNode(root, "TableNameRemote", TableNameRemote);
            Utils.AddNode(root, "KeyFieldLocal", KeyFieldLocal);
        }

        public void Deserialize(XmlNode root)
        {
            // The parent is left unchanged here. It comes only from the constructor.
            Id = root.GetGuid("Id");
            TableNameRemote = root.GetString("TableNameRemote");
            KeyFieldRemote = root.GetString("KeyFieldRemote");
            KeyFieldLocal = root.GetString("KeyFieldLocal");

        }
    }
}

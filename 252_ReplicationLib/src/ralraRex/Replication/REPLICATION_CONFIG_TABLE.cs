/*
 * Describes one table taking part in replication: its id and name, whether it is exported and
 * imported, a document and class name, and a replication model code, with a readable label for
 * that code and a partial XML form.
 */
using System;

using ralraRex.MetaData.Core;
using System.Xml;
using System.Windows.Forms;
using ReplicationLib.Client;


namespace ralraRex.Replication
{
  public class REPLICATION_CONFIG_TABLE : ICloneable
  {
    public Object Clone()
    {
      return (REPLICATION_CONFIG_TABLE)this.MemberwiseClone();
    }
    int id_table;

    [TableKeyField]
    public int ID_TABLE 
    {
      get { return id_table; }
      set { id_table = value; }
    }

    string table_name;

    [TableKeyField]
    public string TABLE_NAME
    {
      get { return table_name; }
      // The value is stored after passing through UtilsEx.Key, so reading the property can give
      // back a different form than was assigned.
      set { table_name = global::ReplicationLib.UtilsEx.Key(value); } 
    }

    string doc_name;
    [TableField]
    public string DOC_NAME
    {
      get { return doc_name; }
      set { doc_name = value; }
    }

    public override string ToString()
    {
      // Prints the name and the two flags, import first; e.g. table ORDERS with import on and
      // export off gives "ORDERS, I=True, E=False".
      return String.Format("{0}, I={1}, E={2}", table_name, import, export);
    }

    bool export;
    [TableKeyField]
    public bool EXPORT
    {
      get { return export; }
      set { export = value; }
    }

    bool import;
    [TableKeyField]
    public bool IMPORT
    {
      get { return import; }
      set { import = value; }
    }

    string class_name;
    [TableField]
    public string CLASS_NAME
    {
      get { return class_name; }
      set { class_name = value; }
    }

    string replication_model;
    [TableField]
    public string REPLICATION_MODEL
    {
      get { return replication_model; }
      set { replication_model = value; }
    }

    public string ReplicationModel
    {
      get
      {
        switch (replication_model)
        {
          case "DOC": return "Документ";
          case "DCT": return "Справочник";
          case "REST": return "Остатки";
          case "DCT_FOR_ALL": return "Справочник для всех";
        }
        // Null or any unlisted code falls through the switch to an empty label.
        return "";
      }
    }

    public void ToXml(XmlNode root)
    {
      // Only the id and the two flags are written, and each boolean becomes 1 or 0 stored as a
      // long.
      Utils.AddNode(root, "ID_TABLE", (long)ID_TABLE);
      Utils.AddNode(root, "EXPORT", (long)(EXPORT ? 1 : 0));
      Utils.AddNode(root, "IMPORT", (long)(IMPORT ? 1 : 0));
    }

  }
}

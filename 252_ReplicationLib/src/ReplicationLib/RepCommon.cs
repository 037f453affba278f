/*
 * Holds common replication settings, a display name and a row limit for test samples (default
 * 100), and copies them to and from child nodes of an XML element through Utils.
 */
using System;
using System.Xml;
using System.ComponentModel;

using ralraRex.MetaData.Core;

namespace ReplicationLib
{
  public class RepCommon : ICloneable
  {
    public object Clone()
    {
      return (RepCommon)this.MemberwiseClone();
    }

    string name;

    [Category("Параметры")]
    [Description("Имя настроек, отображается в заголовках репликации")]
    [DisplayName("Имя настроек")]
    public string Name
    {
      get { return name; }
      set { name = value; }
    }

    int testRowCount = 100;

    [Category("Параметры")]
    [Description("Используется для ограничения к-ва строк при тестировании")]
    [DisplayName("К-во строк в тестовых выборках")]
    public int TestRowCount
    {
      get { return testRowCount; }
      set { testRowCount = value; }
    }

    #region Serialization/Deserielization

    public void Serialize(XmlNode root)
    {
      Utils.AddNode(root, "Name", Name);
      // Written as a long and read back with Utils.GetInt, so the node names here and in
      // Deserialize must match for a round trip.
      Utils.AddNode(root, "TestRowCount", (long)TestRowCount);
    }

    public void Deserialize(XmlNode root)
    {
      Name = Utils.GetString(root, "Name");
      TestRowCount = Utils.GetInt(root, "TestRowCount");
    }
    #endregion

  }
}

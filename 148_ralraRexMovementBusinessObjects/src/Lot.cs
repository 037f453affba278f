/*
 * Serializable lot record for one goods item, holding its local and global ids and a decimal
 * quantity. XmlProperty names map the properties to XML elements. Copy clones the object through a
 * serializer round trip.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using ralraRex.MetaData.Server;

namespace ralraRex.Movement.BusinessObjects
{
  [Serializable]
  public class Lot
  {
    private Guid _idLotGlobal;
    private long _idLot;
    private long _idGoods;
    private decimal _qty;

    [XmlProperty("ID_GOODS")]
    public long ID_GOODS
    {
      get { return _idGoods; }
      set { _idGoods = value; }
    }

    [XmlProperty("ID_LOT")]
    public long ID_LOT
    {
      get { return _idLot; }
      set { _idLot = value; }
    }

    [XmlProperty("ID_LOT_GLOBAL")]
    public Guid ID_LOT_GLOBAL
    {
      get { return _idLotGlobal; }
      set { _idLotGlobal = value; }
    }

    [XmlProperty("QUANTITY")]
    public decimal QTY
    {
      get { return _qty; }
      set { _qty = value; }
    }

    public Lot(long idGoods, long idLot, Guid idLotGlobal, decimal qty)
    {
      ID_GOODS = idGoods;
      ID_LOT = idLot;
      ID_LOT_GLOBAL = idLotGlobal;
      QTY = qty;
    }
    public Lot()
    { }
    /// <summary>
    /// Makes a deep copy by writing the object to a memory stream and reading it back. GetType
    /// serializes the runtime type, including subclasses. The cast to T throws if T does not match
    /// that type.
    /// </summary>
    public T Copy<T>() 
    {
      using (var ms = new MemoryStream())
      {   
        var serializer = new DataContractSerializer(GetType());
        serializer.WriteObject(ms, this);
        // The stream must be rewound after writing. Without this, ReadObject would start at the
        // end and fail.
        ms.Position = 0;
        return (T) serializer.ReadObject(ms);
      }
    }
  }
}

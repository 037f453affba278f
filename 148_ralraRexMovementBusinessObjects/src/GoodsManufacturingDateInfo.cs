/*
 * Holds a manufacturing date, expiration date and shelf life, each optional, and can derive a
 * manufacturing date from the other two. The constructors chain to the three-argument one, leaving
 * unsupplied values null. ToXml writes only the values that are set.
 */
using ralraRex.MetaData.Core;
using System;
using System.Xml;

namespace ralraRex.Movement.BusinessObjects
{
  public class GoodsManufacturingDateInfo
  {
    public GoodsManufacturingDateInfo()
    { }

    public GoodsManufacturingDateInfo(DateTime? manufacturingDate, DateTime? expirationDate, int? shelfLife)
    {
      ManufacturingDate = manufacturingDate;
      ExpirationDate = expirationDate;
      ShelfLife = shelfLife;
    }
    
    public GoodsManufacturingDateInfo(DateTime manufacturingDate): this(manufacturingDate, null, null)
    {}

    public GoodsManufacturingDateInfo(DateTime expirationDate, int shelfLife) : this(null, expirationDate, shelfLife)
    {}

    public DateTime? ManufacturingDate { get; set; }
    public DateTime? ExpirationDate { get; set; }
    public int? ShelfLife { get; set; }

    /// <summary>
    /// A stored manufacturing date always wins. Otherwise the date is derived from the expiration
    /// date and shelf life: an expiration date with ShelfLife 30 gives the date 30 days earlier. If
    /// either value is null, the result is null.
    /// </summary>
    public DateTime? GetCalculatedManufacturingDate()
    {
      var manDate = ManufacturingDate;
      if (manDate != null)
        return manDate.Value;

      var expDate = ExpirationDate;
      var shelfLife = ShelfLife;

      if (expDate != null && shelfLife != null)
        return expDate.Value.AddDays(-shelfLife.Value);
      return null;
    }

    /// <summary>
    /// Each node is written only when its value is non-null, so a missing value produces no element
    /// rather than an empty one.
    /// </summary>
    public void ToXml(XmlDocument doc, XmlNode root)
    {
      DateTime? manDate = ManufacturingDate;
      DateTime? expDate = ExpirationDate;
      int? shelfLife = ShelfLife;

      if (manDate != null)
        Utils.AddNode(root, "MANUFACTURING_DATE", manDate.Value);
      if (expDate != null)
        Utils.AddNode(root, "EXPIRATION_DATE", expDate.Value);

      if (shelfLife != null)
        Utils.AddNode(root, "SHELF_LIFE", shelfLife.Value);
    }
  }
}

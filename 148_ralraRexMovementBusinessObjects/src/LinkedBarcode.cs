/*
 * One end of a many-to-many link between barcode strings and goods ids, with LinkedGoods as the
 * other end.
 */
using System.Collections.Generic;

namespace ralraRex.Movement.BusinessObjects
{
  public class LinkedBarcode
  {
    public string Barcode { get; private set; }

    public bool IsEan13 { get; private set; }

    private Dictionary<long, LinkedGoods> _goods;
    public Dictionary<long, LinkedGoods> Goods
    {
      get { return _goods; }
    }

    public LinkedBarcode(string barcode, bool isEan13, IDictionary<long, LinkedGoods> goods)
    {
      Barcode = barcode;
      IsEan13 = isEan13;
      // Copies the entries, so later changes to the caller's dictionary are not seen here, and a
      // null argument throws.
      _goods = new Dictionary<long, LinkedGoods>(goods);
    }

    /// <summary>
    /// The first link added for an id is kept and later duplicates are ignored. The reverse link is
    /// not added here.
    /// </summary>
    public void AddLink(LinkedGoods linkedGoods)
    {
      var idGoods = linkedGoods.IdGoods;
      if (!Goods.ContainsKey(idGoods))
        Goods.Add(idGoods, linkedGoods);
    }
  }
}

/*
 * Carries the result of a barcode lookup to GoodsChanged subscribers: where the match came from,
 * the scanned text, the matching goods, lots and services, the quantity, and whether a KIZ should
 * be added. Every value is fixed at construction except NeedKizAdding, which a handler may change.
 * The lists are kept exactly as they were passed in.
 */
using System;
using System.Collections.Generic;
using ralraRex.MetaData.Client;

namespace ralraRex.Dictionary.Client.Controls
{
  public class GoodsChangedEventArgs : EventArgs
  {
    private readonly GoodsFoundSource _source;
    private readonly List<DataRowItem> _goods;
    private readonly List<DataRowItem> _lots;
    private readonly List<DataRowItem> _services;
    private readonly int _quantity;
    private readonly string _text;

    public List<DataRowItem> Goods => _goods;

    public List<DataRowItem> Lots => _lots;

    public List<DataRowItem> Services => _services;

    public GoodsFoundSource Source => _source;

    public int Quantity => _quantity;

    public string Text => _text;

    public bool NeedKizAdding { get; set; }

    public GoodsChangedEventArgs(
      GoodsFoundSource source,
      string text,
      List<DataRowItem> goods,
      List<DataRowItem> lots,
      List<DataRowItem> services,
      int quantity,
      bool needKizAdding)
    {
      _source = source;
      _text = text;
      _goods = goods;
      _lots = lots;
      _services = services;
      _quantity = quantity;
      NeedKizAdding = needKizAdding;
    }
  }
}

/*
 * The goods end of the barcode link, keyed by barcode string. It reports whether any linked
 * barcode is flagged EAN-13.
 */
using System.Collections.Generic;
using System.Linq;

namespace ralraRex.Movement.BusinessObjects
{
  public class LinkedGoods
  {
    public long IdGoods { get; private set; }

    private readonly Dictionary<string, LinkedBarcode> _barcodes;
    public IDictionary<string, LinkedBarcode> Barcodes
    {
      get { return _barcodes; }
    }

    public LinkedGoods(long idGoods, Dictionary<string, LinkedBarcode> linkedBarcodes)
    {
      IdGoods = idGoods;
      _barcodes = new Dictionary<string, LinkedBarcode>(linkedBarcodes);
    }

    /// <summary>
    /// The first barcode seen is kept and duplicates are ignored. The LinkedBarcode is not given a
    /// link back to this goods.
    /// </summary>
    public void AddLink(LinkedBarcode linkedBarcode)
    {
      var barcode = linkedBarcode.Barcode;
      if (!_barcodes.ContainsKey(barcode))
        _barcodes.Add(barcode, linkedBarcode);
    }

    /// <summary>
    /// This is false when no barcodes are linked.
    /// </summary>
    public bool HasValidBarcode
    {
      get { return _barcodes.Any(linkedBarcode => linkedBarcode.Value.IsEan13); }
    }
  }
}

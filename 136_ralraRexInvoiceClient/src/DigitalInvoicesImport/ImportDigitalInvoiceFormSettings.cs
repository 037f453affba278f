/*
 * Settings of the digital invoice import form, saved through XmlProperty attributes. The
 * per-supplier trust map and the nullable flags are exposed as typed properties. They are saved
 * through string properties that convert on each get and set: an XML fragment for the trust map
 * and comma-separated names for the flags. The other settings are plain values.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using ralraRex.MetaData.Server;

namespace ralraRex.Invoice.Client.DigitalInvoicesImport
{
  class ImportDigitalInvoiceFormSettings
  {

    /// <summary>
    /// Maps a supplier id to its trust setting. The dictionary instance is never replaced; the XML
    /// setter clears it and refills it.
    /// </summary>
    private readonly Dictionary<long, bool> _trustSupplierGoodsInfo = new Dictionary<long, bool>();

    public ImportDigitalInvoiceFormSettings()
    {
      UseCache = false;
    }

    public Dictionary<long, bool> TrustSupplierGoodsInfo
    {
      get { return _trustSupplierGoodsInfo; }
    }


    private class TrustSupplierGoodsInfoItem
    {
      [XmlProperty("IdSupplier", false)]
      public long IdSupplier { get; set; }
      [XmlProperty]
      public bool TrustSupplierGoodsInfo { get; set; }
    }

    [XmlProperty("TrustSupplierGoodsInfo")]
    public string TrustSupplierGoodsInfoXml
    {
      get
      {
        List<TrustSupplierGoodsInfoItem> list = new List<TrustSupplierGoodsInfoItem>();
        foreach (KeyValuePair<long, bool> pair in _trustSupplierGoodsInfo)
        {
          list.Add(new TrustSupplierGoodsInfoItem
          {
            IdSupplier = pair.Key,
            TrustSupplierGoodsInfo = pair.Value
          });
        }
        // Serializes the pairs as items under TRUST_SUPPLIER_GOODS_INFO and returns only the inner
        // XML.
        return ObjectXmlSerializer.ToXml(list, "TRUST_SUPPLIER_GOODS_INFO").InnerXml;
      }
      set
      {
        // The map is cleared first, so text that fails to load leaves it empty.
        _trustSupplierGoodsInfo.Clear();

        XmlNode rootNode;
        try
        {
          XmlDocument document = new XmlDocument();
          // With no resolver, loading does not fetch any external resources the XML refers to.
          document.XmlResolver = null;
          document.LoadXml(value);
          rootNode = document.SelectSingleNode("XML");
        }
        catch
        {
          return;
        }

        TrustSupplierGoodsInfoItem[] items = (TrustSupplierGoodsInfoItem[])ObjectXmlSerializer.FromXml(rootNode,
                                                                                                        typeof(List<TrustSupplierGoodsInfoItem>),
                                                                                                        "TRUST_SUPPLIER_GOODS_INFO");
        foreach (TrustSupplierGoodsInfoItem item in items)
        {
          // The indexer is used here, so a duplicate supplier id keeps the last item's value.
          _trustSupplierGoodsInfo[item.IdSupplier] = item.TrustSupplierGoodsInfo;
        }
      }
    }

    public AlternateConcursionFlags? CustomConcurFlags
    {
      get
      {
        AlternateConcursionFlags? flags;
        // The parse result is ignored. An empty string gives null and "0" gives zero flags.
        // Unparsable text gives the flags read before the bad part.
        AlternateConcursionFlagDescription.TryParse(CustomConcurFlagsXml, "0", out flags);
        return flags;
      }
      set
      {
        // Null is stored as an empty string and zero as "0", which the getter reads back the same
        // way.
        CustomConcurFlagsXml = AlternateConcursionFlagDescription.Format(value, "0");
      }
    }
    [XmlProperty("CustomConcurFlags")]
    public string CustomConcurFlagsXml { get; set; }

    [XmlProperty("ShowInvoiceProtokol", false)]
    public bool ShowInvoidProtokol { get; set; }

    [XmlProperty("HideImported", false)]
    public bool HideImported { get; set; }
    
    [XmlProperty("SplitterDistance", false)]
    public int SplitterDistance { get;set; }

    [XmlProperty("WindowState", false)]
    public FormWindowState WindowState { get; set; }

    [XmlProperty("UseCache", false)]
    public bool UseCache { get; set; }
  }
}

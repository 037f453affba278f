using System.Collections.Generic;
using ralraRex.MetaData.Server;

namespace ralraRex.Invoice.Client
{
  /// <summary>
  /// Документ автопереоценки по накладной: торговый зал, модель начисления и партии с новой
  /// ценой. Передается процедуре invoice_auto_revaluation_create_revaluation одним XML.
  /// </summary>
  class InvoiceAutoRevaluation
  {
    private readonly List<AutoRevaluationPricingItem> _items = new List<AutoRevaluationPricingItem>();

    [XmlProperty("ID_STORE")]
    public long IdStore { get; set; }

    [XmlProperty("ID_PRICING_MODEL")]
    public long IdPricingModel { get; set; }

    [XmlProperty("ITEM")]
    public List<AutoRevaluationPricingItem> Items
    {
      get { return _items; }
    }
  }
}

/*
 * Recalculates retail prices for the remains tied to an invoice and saves one revaluation document
 * for each store and pricing model whose prices changed. Perform runs a stored procedure, and the
 * nested loader groups its rows by store and pricing model pair. Each group gets a cached
 * calculator, its items are repriced from NEW_PRICE, and only the items whose VAT-inclusive retail
 * price changed go to SaveRevaluation. Calculators live as long as the processor and share one
 * environment.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ralraRex.CommonEx.Core;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.Pricing.Compilation;
using Tuple = System.Tuple;

namespace ralraRex.Invoice.Client
{
  /// <summary>
  /// Процессор автопереоценки документа.
  /// </summary>
  class InvoiceAutoRevaluationProcessor
  {
    private readonly AutoRevaluationPricingEnvironment _environment;
    /// <summary>
    /// Calculators keyed by pricing model id. GetCalculator creates each one on first use, and it
    /// is then reused across groups and across later Perform calls on the same instance.
    /// </summary>
    private readonly Dictionary<long, AutoRevaluationCalculator> _calculators = new Dictionary<long, AutoRevaluationCalculator>();

    public InvoiceAutoRevaluationProcessor()
    {
      _environment = new AutoRevaluationPricingEnvironment();
    }

    /// <summary>
    /// Выполняет автопереоценку документа.
    /// </summary>
    /// <param name="idInvoice">Идентификатор документа.</param>
    /// <returns>True, если был создан хотя бы один документ переоценки; False, если переоценка не потребовалась.</returns>
    public bool Perform(Guid idInvoice)
    {
      var loader = new AutoRevaluationItemsLoader();
      CustomDataService.ExecStoredProc("usp_invoice_auto_revaluation_load_remains", CustomDataService.CreateSqlParameter("@id_invoice_global", SqlDbType.UniqueIdentifier, idInvoice))
        .AsCustomDataServiceReader(loader);
      
      var result = false;
      foreach (var document in loader.Documents)
      {
        var calculator = GetCalculator(document.IdPricingModel);
        var items = new List<AutoRevaluationPricingItem>();
        foreach (var pricingItem in document.Items)
        {
          // Taken before CalculateItem overwrites RETAIL_PRICE_VAT on the same object. An item
          // priced 120.00 both before and after is dropped from the group.
          var oldPrice = pricingItem.RETAIL_PRICE_VAT;
          CalculateItem(calculator, pricingItem);

          if (oldPrice != pricingItem.RETAIL_PRICE_VAT)
          {
            items.Add(pricingItem);
          }
        }
        
        var doc = new InvoiceAutoRevaluation();
        doc.IdStore = document.IdStore;
        doc.IdPricingModel = document.IdPricingModel;
        doc.Items.AddRange(items);

        // Once any group is saved, the result stays true. A group that is not saved does not reset
        // it.
        if (SaveRevaluation(idInvoice, doc))
        {
          result = true;
        }
      }

      return result;
    }

    private AutoRevaluationCalculator GetCalculator(long idPricingModel)
    {
      if (!_calculators.ContainsKey(idPricingModel))
      {
        // Linked pricing models build their calculators on demand through this lambda, each
        // initialized with the shared environment. Those calculators are not added to the cache.
        var result = new AutoRevaluationCalculator(idPricingModel, new LinkedPricingModels(idPricingModel, id =>
        {
          var calculator = new AutoRevaluationCalculator(id);
          calculator.Init(_environment);
          return calculator;
        }));
        result.Init(_environment);
        _calculators.Add(idPricingModel, result);
      }
      return _calculators[idPricingModel];
    } 
    
    private void CalculateItem(AutoRevaluationCalculator calculator, AutoRevaluationPricingItem pricingItem)
    {
      // Must be set before CalcEntry, because the overridden id properties of the calculator read
      // this item.
      calculator.PricingItem = pricingItem;
      calculator.CalcEntry(calculator.Entries.Find("ЦРсНДС"), pricingItem.NEW_PRICE, false, true);
    }

    private bool SaveRevaluation(Guid idInvoiceGlobal, InvoiceAutoRevaluation item)
    {
      // A group with no changed items is skipped without calling the database.
      if (item.Items.Count == 0)
      {
        return false;
      }

      var result =
        CustomDataService.ExecStoredProc("invoice_auto_revaluation_create_revaluation",
          CustomDataService.CreateSqlParameter("@id_invoice_global", SqlDbType.UniqueIdentifier, idInvoiceGlobal),
          CustomDataService.CreateNullableSqlParameter("@xmldata", SqlDbType.Xml, ObjectXmlSerializer.ToXml(item).InnerXml))
                         .AsScalar();
      // A save counts as done only when the procedure returns a non-empty Guid.
      return Utils.GetGuid(result) != Guid.Empty;
    }
    
    class AutoRevaluationItemsLoader : ICustomDataServiceReader
    {
      /// <summary>
      /// One document per store and pricing model pair. Documents come out in the dictionary's
      /// enumeration order.
      /// </summary>
      private readonly Dictionary<Tuple<long, long>, InvoiceAutoRevaluation> _dict = new Dictionary<Tuple<long, long>, InvoiceAutoRevaluation>();
      private readonly GenericCollectionDataLoader<AutoRevaluationPricingItem> _loader = new GenericCollectionDataLoader<AutoRevaluationPricingItem>();

      public IEnumerable<InvoiceAutoRevaluation> Documents
      {
        get
        {
          return _dict.Values;
        }
      }

      public void Read(object sender, SqlDataReaderEventArgs e)
      {
        // Prepares the row mapping for this result set before any row is read.
        _loader.Init(e.Reader);

        while (e.Reader.Read())
        {
          var item = _loader.Create();
          var key = Tuple.Create(item.ID_STORE, item.ID_PRICING_MODEL);
          // The first row for a pair creates its document, and later rows with the same pair are
          // appended to it.
          if (!_dict.ContainsKey(key))
          {
            var doc = new InvoiceAutoRevaluation();
            doc.IdStore = key.Item1;
            doc.IdPricingModel = key.Item2;
            _dict.Add(key, doc);
          }
          _dict[key].Items.Add(item);
        }
      }
    }
  }
} 

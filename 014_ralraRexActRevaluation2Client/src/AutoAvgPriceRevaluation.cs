using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Xml;
using ralraRex.MetaData.Server;
using ralraRex.Pricing.Compilation;

namespace ralraRex.ActRevaluation2.Client
{
	/// <summary>
	/// The AutoAvgPriceRevaluation.
	/// </summary>
	public class AutoAvgPriceRevaluation
	{
		/// <summary>
		/// The Progress.
		/// </summary>
		public event EventHandler<OptPriceCalcProgressEventArgs> Progress;

		/// <summary>
		/// The OnProgress.
		/// </summary>
		/// <param name="e">The <see cref="OptPriceCalcProgressEventArgs"/>.</param>
		private void OnProgress(OptPriceCalcProgressEventArgs e)
		{
			// The handler is copied to a local first so that an unsubscribe on another thread
			// cannot null it between the check and the call.
			var temp = Progress;
			if (temp != null)
			{
				temp(this, e);
			}
		}

		#region RemainOptPrice

		private class RemainOptPrice
		{
			/// <summary>
			/// The InvoiceItem.
			/// </summary>
			private readonly OptPriceItem _invoiceItem;
			/// <summary>
			/// The InvoiceItem.
			/// </summary>
			public OptPriceItem InvoiceItem
			{
				get { return _invoiceItem; }
			}
			/// <summary>
			/// The Remains.
			/// </summary>
			public List<OptPriceItem> Remains
			{
				get { return _remains; }
			}
			/// <summary>
			/// The _remains.
			/// </summary>
			private readonly List<OptPriceItem> _remains = new List<OptPriceItem>();

			/// <summary>
			/// Initializes a new instance of the <see cref="RemainOptPrice"/> class.
			/// </summary>
			/// <param name="invoiceItem">The invoiceItem <see cref="OptPriceItem"/>.</param>
			public RemainOptPrice(OptPriceItem invoiceItem)
			{
				_invoiceItem = invoiceItem;
			}
		}
		#endregion


		/// <summary>
		/// Initializes a new instance of the <see cref="AutoAvgPriceRevaluation"/> class.
		/// </summary>
		public AutoAvgPriceRevaluation()
		{
			// This loads every goods remain row when the object is constructed, so it hits the
			// database before Calculate runs.
			List<OptPriceItem> items = CustomDataService
				.ExecStoredProc(@"USP_OPT_PRICE_LOAD_GOODS_REMAINS")
				.AsCustomDataServiceReader<GenericCollectionDataLoader<OptPriceItem>>()
				.Collection;

			foreach (var item in items)
			{
				long id = item.IdGoods;
				// The first row seen for each IdGoods becomes the reference InvoiceItem, and later
				// rows go into Remains. The result therefore depends on the order the stored
				// procedure returns rows.
				if (!_goodsOptPrices.ContainsKey(id))
				{
					_goodsOptPrices.Add(id, new RemainOptPrice(item));
				}
				else
				{
					_goodsOptPrices[id].Remains.Add(item);
				}
			}

			//Удаляем товары без остатков.
			List<long> removeItems = new List<long>();
			// Goods with a single row have no remains to reprice. They are collected first and
			// removed afterwards, because removing entries while enumerating a Dictionary throws.
			foreach (KeyValuePair<long, RemainOptPrice> opi in _goodsOptPrices)
			{
				if (opi.Value.Remains.Count == 0)
				{
					removeItems.Add(opi.Key);
				}
			}
			foreach (var id in removeItems)
			{
				_goodsOptPrices.Remove(id);
			}
		}

		/// <summary>
		/// The _goodsOptPrices.
		/// </summary>
		private readonly Dictionary<long, RemainOptPrice> _goodsOptPrices = new Dictionary<long, RemainOptPrice>();

		/// <summary>
		/// The _changed.
		/// </summary>
		private readonly List<OptPriceItem> _changed = new List<OptPriceItem>();
		/// <summary>
		/// The Calculate.
		/// </summary>
		public void Calculate()
		{
			// A new calculator is made for each goods item. Its handler is detached after each
			// call, so progress is never reported twice.
			foreach (RemainOptPrice i in _goodsOptPrices.Values)
			{
				OnProgress(new OptPriceCalcProgressEventArgs(string.Format("\r\nРассчитывается оптимальная цена для товара: {0}", i.InvoiceItem.Goods)));
				var calc = new PricingCalculatorOptPrice();
				calc.Progress += OnOptPriceProgress;
				// Results collect in _changed across calls, so calling Calculate twice adds the
				// same goods again.
				_changed.AddRange(calc.Calculate(i.InvoiceItem, i.Remains.ToArray()));
				calc.Progress -= OnOptPriceProgress;
			}
		}


		/// <summary>
		/// The OnOptPriceProgress.
		/// </summary>
		/// <param name="sender">The <see cref="System.Object"/>.</param>
		/// <param name="e">The <see cref="OptPriceCalcProgressEventArgs"/>.</param>
		private void OnOptPriceProgress(object sender, OptPriceCalcProgressEventArgs e)
		{
			OnProgress(e);
		}

		/// <summary>
		/// The CreateDocuments.
		/// </summary>
		public void CreateDocuments()
		{
			// When nothing changed, the method returns without calling the stored procedure, so no
			// empty act is created.
			if (_changed.Count == 0)
			{
				OnProgress(new OptPriceCalcProgressEventArgs("\r\nНичего не поменялось"));
				return;
			}

			OnProgress(new OptPriceCalcProgressEventArgs("\r\nСоздаем акты переоценки"));

			// All changed items are sent as one XML batch in a single stored procedure call, with
			// each item written under an ITEM element.
			XmlDocument xml = ObjectXmlSerializer.ToXml(_changed, "ITEM");

			SqlParameter xmlString = CustomDataService.CreateNullableSqlParameter("@XMLDATA", System.Data.SqlDbType.NText,
				xml.InnerXml);
			
			CustomDataService.ExecStoredProc(@"USP_OPT_PRICE_CREATE_REVALUATION_DOCUMENTS", new[] { xmlString }).AsNonQuery();
		}
	}
}

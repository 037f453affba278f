/*
 * Remotable service that runs named stored procedures through CustomDataService to read changed
 * orders, the price list and settings, to save and process orders, to release expired reservations
 * and to record exchange dates. Orders and price lists come back as multi-result-set readers, and
 * the nested loaders build them into parent objects with their items. Saving is a two-step call,
 * and a processing failure deletes the saved row again. Orders can also be printed to the printer
 * named in app settings, and failures or progress go out as service notifications through the
 * injected NotificationService.
 */
using ralraRex.Hosts;
using ralraRex.MetaData.Server;
using NLog;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Printing;

namespace ralraRex.UpdateServer
{
	using ralraRex.TorviLor.Server;
	// ralraRex.TorviLor is a namespace too: the order class of 122 is meant here.
	using TorviLor = ralraRex.Hosts.TorviLor;
	public class TaltaliaStoreServiceImpl : MarshalByRefObject, ITaltaliaStoreService
	{
		/// <summary>
		/// Reads orders from the first result set and, if the reader has a second one, their items;
		/// it then attaches to each order every item whose OrderId equals its Id. Without a second
		/// set the orders have no items, and items with no matching order are dropped.
		/// </summary>
		private class TorviLorLoader : GenericCollectionDataLoader<TorviLor>
		{	
			private readonly GenericCollectionDataLoader<TorviLorItem> _itemsLoader = new GenericCollectionDataLoader<TorviLorItem>();
			protected override void InternalRead(SqlDataReader reader)
			{
				base.InternalRead(reader);

				if(!reader.NextResult()) return;

				_itemsLoader.Read(this, new SqlDataReaderEventArgs(reader));

				foreach(TorviLor order in Collection)
				{
					TorviLor o = order;
					var items = _itemsLoader.Collection.FindAll(item => item.OrderId == o.Id);
					order.Items.AddRange(items);
				}
			}
        }

        /// <summary>
        /// Items come first here and the price list row second. All items go to that single price
        /// list without any key matching, and if the second set yields no row the items are
        /// discarded.
        /// </summary>
        public class PriceListLoader : GenericCollectionDataLoader<TaltaliaStorePriceList>
        {
            private readonly GenericCollectionDataLoader<TaltaliaStorePriceListItem> _itemsLoader;

            public PriceListLoader()
            {
                _itemsLoader = new GenericCollectionDataLoader<TaltaliaStorePriceListItem>();
            }

            protected override void InternalRead(SqlDataReader reader)
            {
                _itemsLoader.Read(this, new SqlDataReaderEventArgs(reader));
                reader.NextResult();
                base.Init(reader);
                base.InternalRead(reader);
                if (this.Single == null)
                    return;
                Single.Items.AddRange(_itemsLoader.Collection);
            }
        }

        #region Data

        private readonly NotificationService _notificationService;

        #endregion

        #region Constructors

        public TaltaliaStoreServiceImpl(NotificationService notificationService)
		{
			_notificationService = notificationService;
		}

		#endregion

		/// <summary>
		/// A null lease keeps this remoting object alive until its application domain unloads, so a
		/// client holding a proxy never sees it expire.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			return null;
		}

		#region Gets

		public TorviLor[] GetChangedOrders()
		{
			TorviLor[] orders = CustomDataService.
                ExecStoredProc("TALTALIA_STORE_SERVICE_GET_CHANGED_ORDERS").
                    AsCustomDataServiceReader<TorviLorLoader>().Collection.ToArray();

			return orders;
		}

		public TaltaliaStorePriceList GetPriceList()
		{
            return CustomDataService.
                ExecStoredProc("TALTALIA_STORE_SERVICE_GET_PRICE_LIST").
                    AsCustomDataServiceReader<PriceListLoader>().Single;
		}

		public TaltaliaStoreServiceSettings GetSettings()
		{
            return CustomDataService.
                ExecStoredProc("TALTALIA_STORE_SERVICE_GET_SETTINGS").
                    AsCustomDataServiceReader<GenericCollectionDataLoader<TaltaliaStoreServiceSettings>>().Single;
		}

		#endregion

		#region Order

		/// <summary>
		/// Processing runs only after the order is stored. If it fails with
		/// TorviLorProcessException, the stored order is deleted and the same exception is
		/// rethrown; any other failure leaves the saved order in place.
		/// </summary>
		public void Save(TorviLor order)
		{
			SaveOrder(order);
			try
			{
				ProcessOrder(order.Id);
			}
			catch(TorviLorProcessException)
			{
				DeleteOrder(order.Id);
				throw;
			}
		}

		private void SaveOrder(TorviLor order)
		{
			// The order travels as its XML serialization, and the @ID passed below is a fresh Guid
			// on every call, not order.Id.
			string xml = MetaData.Server.ObjectXmlSerializer.ToXml(order).InnerXml;
			try
			{
				CustomDataService.
                    ExecStoredProc("TALTALIA_STORE_SERVICE_SAVE_ORDER", 
                        CustomDataService.CreateNullableSqlParameter("@ID", SqlDbType.UniqueIdentifier, Guid.NewGuid()),
                        CustomDataService.CreateNullableSqlParameter("@XMLDATA", SqlDbType.NText, xml)).
                            AsNonQuery();
			}
			catch(SqlException error)
			{
				// SQL errors whose message begins with 50002 become
				// TorviLorAlreadyExistsException, and every other SqlException is wrapped in
				// TorviLorSaveException with the original as inner exception; non-SQL exceptions
				// pass through unwrapped.
				if(error.Message.StartsWith("50002"))
					throw new TorviLorAlreadyExistsException();
				throw new TorviLorSaveException("Не удалось сохранить заказ", error);
			}
		}

		private void ProcessOrder(long idOrder)
		{
			try
			{
				CustomDataService.ExecStoredProc("TALTALIA_STORE_SERVICE_PROC_ORDER",
                                CustomDataService.CreateNullableSqlParameter("@id", SqlDbType.Int, idOrder)).AsNonQuery();
			}
			catch (SqlException error)
			{
				// Only this message prefix becomes TorviLorProcessException, the one type that
				// makes Save delete the order; other SQL errors rethrow unchanged and leave the
				// order saved.
				if(error.Message.StartsWith("50001"))
					throw new TorviLorProcessException();

				throw;
			}
		}

		private void DeleteOrder(long idOrder)
		{
            CustomDataService.
                ExecStoredProc("TORVILOR_DEL_ORDER", 
                    CustomDataService.CreateNullableSqlParameter("@id", SqlDbType.Int, idOrder)).
                        AsNonQuery();
		}

		public void UnReserveExpired()
		{
            CustomDataService.
                ExecStoredProc("TALTALIA_STORE_SERVICE_UNRESERVE_EXPIRED").
                    AsNonQuery();
		}

		public void Print(TorviLor order)
		{
			// Without a PrinterName setting nothing is printed and no error is raised.
			string printer =  ConfigurationSettings.AppSettings["PrinterName"];
			if(string.IsNullOrEmpty(printer)) return;

			PrintDocument p = new PrintDocument();
			var s = string.Format("Инернет-заказ №{0}\n", order.Id);
			s += "Заказ содержит товары:\n";
			decimal sum = 0;
			foreach(TorviLorItem item in order.Items)
			{
				s += string.Format("{0} - {1} шт. - {2} руб.\n", GetGoodsName(item.Id), item.Qnt, item.Price);
				// The total adds Price times Qnt for each item: items of 10 x 3 and 5 x 2 give 40.
				sum += item.Price * item.Qnt;
			}
			s += string.Format("Итого: {0} руб.\n", sum);
			s += string.Format("ФИО: {0}\nАдрес: {1}\nТелефон: {2}\nE-Mail: {3}\n", order.UserName, order.Address, order.Phone, order.Email);
			s += "------------------------------------------------------------------\n";

			p.PrinterSettings.PrinterName = printer;
			// The handler draws the whole text into the printable area of one page and never sets
			// HasMorePages, so text longer than a page does not continue on a second page.
			p.PrintPage += (sender, e) => 
				e.Graphics.DrawString(s, new System.Drawing.Font("Times New Roman", 12), new System.Drawing.SolidBrush(System.Drawing.Color.Black),
				                      new System.Drawing.RectangleF(0, 0, p.DefaultPageSettings.PrintableArea.Width, p.DefaultPageSettings.PrintableArea.Height));
			try
			{
				// Any printing failure is swallowed, so callers cannot tell whether the order was
				// printed.
				p.Print();
			}
			catch(Exception)
			{
			}
		}

		public string GetGoodsName(long IdGoods)
		{
		    var ds = CustomDataService.ExecText("select NAME from GOODS where ID_GOODS = @id_goods",
		                    CustomDataService.CreateSqlParameter("@id_goods", SqlDbType.BigInt, IdGoods)).AsDataSet();
			// Returns an empty string when no GOODS row has the given ID; a NULL NAME makes the
			// cast below throw.
			if(ds.Tables != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
			{
				var r = ds.Tables[0].Rows[0];
				return (string)r["NAME"];
			}
			return "";
		}

		#endregion

		#region Reports

		public void SetPriceDate(DateTime priceDate, long ts)
		{
            CustomDataService.
                ExecStoredProc("TALTALIA_STORE_SERVICE_SET_PRICE_DATE", CustomDataService.CreateNullableSqlParameter("@price_date", SqlDbType.DateTime, priceDate),
                        CustomDataService.CreateNullableSqlParameter("@ts", SqlDbType.BigInt, ts)).
                            AsNonQuery();
		}

		#endregion

		#region Etc
        public void SetOrdersDate(DateTime ordersCheckDate)
        {
            CustomDataService.
                ExecStoredProc("TALTALIA_STORE_SERVICE_SET_ORDERS_DATE", CustomDataService.CreateNullableSqlParameter("@orders_date", SqlDbType.DateTime, ordersCheckDate)).
                AsNonQuery();
        }
		public void NotifyCrticalException()
		{
			// The Exception event type adds its type text, so the message becomes "TaltaliaStore:
			// <Exception type text>: <message>".
			_notificationService.AsyncNotify(new ServiceNotifyEventArgs("TaltaliaStore", 
                                                                        ServiceNotifyEvent.Exception, 
                                                                        "Обмен остановлен из-за ошибки."));
		}

		/// <summary>
		/// Progress events have no type text, so the logged line is "TaltaliaStore: TaltaliaStore:
		/// message".
		/// </summary>
		public void Notify(string message)
		{
			_notificationService.AsyncNotify(new ServiceNotifyEventArgs("TaltaliaStore", 
                                                                        ServiceNotifyEvent.Progress, 
                                                                        "TaltaliaStore: {0}", message));
		}
		public void UnReserveExpired(long id)
		{
			// Same procedure as the parameterless overload, but with an @id argument.
			CustomDataService.ExecStoredProc("TALTALIA_STORE_SERVICE_UNRESERVE_EXPIRED", CustomDataService.CreateSqlParameter("@id", SqlDbType.BigInt, id)).AsNonQuery();
		}
		#endregion
	}
}

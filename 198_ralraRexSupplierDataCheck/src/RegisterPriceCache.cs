namespace ralraRex.SupplierDataCheck {

	using System;
	using System.Collections.Generic;
	using System.Linq;

	using ralraRex.CommonEx;
	using ralraRex.CommonEx.Base.Validation;
	using ralraRex.CommonEx.Controls;
	using ralraRex.MetaData.Client;
	using ralraRex.MetaData.Core;
	using ralraRex.MetaData.Server;
	using ralraRex.SupplierDataCheck.RegisterPrices.Validation;

	#if METADATA_NODB
		using DataColumn = ralraRex.MetaData.Core.DataColumn;
		using DataTable = ralraRex.MetaData.Core.DataTable;
	#endif

	/// <summary>
	/// Цена регистрации
	/// </summary>
	public class RegisterPriceCache {
		private readonly Dictionary<long, List<RegisterPrice>> _cache = new Dictionary<long, List<RegisterPrice>>();
		public static DateTime Coalesce(DateTime billDate, DateTime incomingDate, DateTime docDate) {
			if (billDate != DateTime.MinValue) {
				return billDate.Date;
			}
			if (incomingDate != DateTime.MinValue) {
				return incomingDate.Date;
			}
			if (docDate.Date != DateTime.MinValue) {
				return docDate.Date;
			}
			return DateTime.Now.Date;
		}

		private List<RegisterPrice> LoadPrices(long idGoods) {
			using (var command = CustomDataService.ExecStoredProc(
				"register_price_get_prices",
				CustomDataService.CreateSqlParameter("@id_goods", System.Data.SqlDbType.BigInt, idGoods)
			)) {
				CollectionDataLoader<RegisterPrice> reader = command.AsCustomDataServiceReader<GenericCollectionDataLoader<RegisterPrice>>();
				return reader.Collection.ToList();
			}
		}

		public IEnumerable<RegisterPrice> GetActual(DateTime dt, long idGoods) {
			if (!_cache.ContainsKey(idGoods)) {
				_cache.Add(idGoods, LoadPrices(idGoods));
			}
			var prices = _cache[idGoods].Where(x => (dt >= ChooseDateFrom(x) && (x.DateTo == DateTime.MinValue || dt <= x.DateTo) && (x.Deleted == DateTime.MinValue || dt < x.Deleted)));
			return prices;
		}

		private DateTime ChooseDateFrom(RegisterPrice price) {
			return price.DateFrom > DateTime.MinValue ? price.DateFrom : price.Date;
		}

		public bool ExistsPrice(DateTime dt, long idGoods, decimal price) {
			var exists = GetActual(dt, idGoods).AsParallel().Any(w => w.Price == price);
			return exists;
		}

		public decimal GetDefaultPrice(DateTime dt, long idGoods) {
			var actual = GetActual(dt, idGoods)
				.OrderByDescending(t => t.Date)
				.ThenByDescending(t => t.Price)
				.Select(t => t.Price)
				.FirstOrDefault();
			return actual;
		}

		public void ReloadPrices(long idGoods) {
			var prices = LoadPrices(idGoods);
			if (!_cache.ContainsKey(idGoods)) {
				_cache.Add(idGoods, prices);
			}
			else {
				_cache[idGoods] = prices;
			}
		}

		public IEnumerable<RegisterPrice> GetPrices(long idGoods, bool withDeleted) {
			if (!_cache.ContainsKey(idGoods)) {
				_cache.Add(idGoods, LoadPrices(idGoods));
			}
			return _cache[idGoods].Where(x => withDeleted || x.Deleted == DateTime.MinValue);
		}
	}

	public static class RegisterPriceCheck {
		public static void AddErrors(ValidationArgs validationArgs, RegisterPriceCache cache, DateTime dt, long idGoods, decimal registerPrice) {
			validationArgs.AddError(new InvalidRegisterPriceValidationWarning(cache, dt, idGoods, registerPrice));
			validationArgs.AddError(new HighRegisterPriceValidationError(cache, dt, idGoods, registerPrice));
		}

		public static void AddWarning(ValidationArgs validationArgs, RegisterPriceCache cache, DateTime dt, long idGoods, decimal registerPrice) {
			validationArgs.AddError(new InvalidRegisterPriceValidationWarning(cache, dt, idGoods, registerPrice));
		}
	}

	/// <summary>
	/// Выбор цены регистрации
	/// </summary>
	/// <seealso href="RegisterPriceSelectBehavior"/>
	public class RegisterPriceSelectBehavior : SelectBehavior {
		private readonly ralraRexNumericBox _textBox;
		private readonly IRegisterPriceItemLocator _locator;

		public RegisterPriceSelectBehavior(ralraRexNumericBox textBox, IRegisterPriceItemLocator locator) : base(textBox) {
			_textBox = textBox;
			_textBox.ReadOnly = true;
			_locator = locator;
		}

		protected override void OnSelect(EventArgs e) {
			using (var plugin = AppManager.GetPluginView("REGISTER_PRICE")) {
				var grid = plugin.Grid(0);
				grid.SetParameterValue("@id_goods", _locator.IdGoods);
				grid.SetParameterValue("@date", _locator.Date);
				grid.SetParameterValue("@WITHOUT_DELETED", _locator.WithoutDeleted);
				plugin.Show(ESelectMode.SelectDialog);
				if (!plugin.SelectResult) {
					return;
				}
				_textBox.Value = ralraRex.MetaData.Core.Utils.GetDecimal(plugin.Grid(0).RowText(plugin.Grid(0).SelectedRow()));
				base.OnSelect(e);
			}
		}

		protected override void OnClear(EventArgs e) {
			_textBox.Value = 0;
		}
	}
}

/*
 * Links one digital invoice line to a goods record in the dictionary and exposes both sides as
 * bindable display properties for an import grid. SetGoodsLink and ClearGoodsLink change the
 * linked id, reset a lazy cache and raise change notifications for the dependent columns. Reading
 * any goods-side property calls LoadGoodsInformation. It loads goods, then producer, then country
 * through BLProvider, and a failure resets the link to empty before the exception is rethrown.
 * Difference compares names on both sides, including transliterated variants, and Error reports an
 * unlinked line that still has candidate choices.
 */
namespace ralraRex.Invoice.Import.DigitalInvoicesImport
{
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;

using ralraRex.Common;
using ralraRex.Common.DigitalInvoice.Interfaces;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.Invoice.BusinessObjects;

/// <summary>
/// Состояние связи строки ЭСЧФ DigitalInvoiceItem с товаром из справончника
/// </summary>
public class DigitalInvoiceItem2GoodsLink : INotifyPropertyChanged, IDataErrorInfo, ICloneable
{
	/// <summary>
	/// Candidate dictionary ids for this line. Clone copies them into a new set, so a clone never
	/// shares this collection, and Error reads it when IdGoods is 0.
	/// </summary>
	private HashSet<long> _availibleChoices = new HashSet<long>();
	private COUNTRY _country;
	private GOODS _goods;
	/// <summary>
	/// Set only after goods, producer and country load successfully. SetGoodsLink and
	/// ClearGoodsLink reset it so the next read reloads.
	/// </summary>
	private bool _isGoodsLoaded;
	private PRODUCER _producer;

	/// <summary>
	/// Starts true. SetGoodsLink sets it false unless FilterEnabled is on, and ClearGoodsLink sets
	/// it back to true.
	/// </summary>
	private bool allowViewInFilter = true;

	private bool trustSupplierGoodsInfo = true;

	/// <param name="concuredGoodsCode">Код товара у конкурирующих поставщиков</param>
	public DigitalInvoiceItem2GoodsLink(IDigitalInvoiceItem dii, bool defaultTrust, string concuredGoodsCode)
	{
		// This runs before SetGoodsLink in the chained constructor, so a line linked at
		// construction always ends with allowViewInFilter false.
		FilterEnabled = false;
		// Zero means "not linked", and LoadGoodsInformation then skips all database access.
		IdGoods = 0;
		DigitalInvoiceItem = dii;
		TrustSupplierGoodsInfo = defaultTrust;
		ConcuredGoodsCode = concuredGoodsCode;
	}

	/// <param name="concuredGoodsCode">Код товара у конкурирующих поставщиков</param>
	public DigitalInvoiceItem2GoodsLink(IDigitalInvoiceItem dii, long idGoods, bool defaultTrust, string concuredGoodsCode)
		: this(dii, defaultTrust, concuredGoodsCode)
	{
		// Passing 0 here still clears allowViewInFilter, unlike ClearGoodsLink, which sets it to
		// true.
		SetGoodsLink(idGoods);
	}

	/// <summary>
	/// Связанная строка ЭСЧФ
	/// </summary>
	public IDigitalInvoiceItem DigitalInvoiceItem { get; private set; }

	/// <summary>
	/// Код из справочника
	/// </summary>
	public long IdGoods { get; private set; }

	/// <summary>
	/// Флаг, указывающий стоит ли доверять информации о товара от поставщика
	/// importance & register_price
	/// </summary>
	public bool TrustSupplierGoodsInfo
	{
		get { return trustSupplierGoodsInfo; }
		set { trustSupplierGoodsInfo = value; }
	}

	/// <summary>
	/// Список идентификаторов возможного сопоставления из справочника
	/// </summary>
	public ICollection<long> AvailibleChoices
	{
		get { return _availibleChoices; }
	}

	public GOODS Goods
	{
		get
		{
			LoadGoodsInformation();

			return _goods;
		}
	}

	/// <summary>
	/// Only 1 maps to true. For example, assigning 2 stores false and reads back as 0.
	/// </summary>
	public int AllowViewInFilter
	{
		get { return allowViewInFilter ? 1 : 0; }
		set { allowViewInFilter = value == 1; }
	}


	/// <summary>
	/// Флаг, указывающий на то, что строка должна быть видна в SDO фильтре
	/// </summary>
	public bool FilterEnabled { get; set; }

	/// <summary>
	/// Оригинальный код товара в DI
	/// </summary>
	public string ConcuredGoodsCode { get; set; }

	/// <summary>
	/// Set the external link.
	/// </summary>
	/// <param name="idGoods"></param>
	public void SetGoodsLink(long idGoods)
	{
		IdGoods = idGoods;
		// Cached goods, producer and country objects are kept, but this flag forces a fresh load
		// for a non-zero id on the next property read.
		_isGoodsLoaded = false;
		if (!FilterEnabled)
		{
			allowViewInFilter = false;
		}
		NotifyGoodsChanged();
	}


	/// <summary>
	/// Clear the external link.
	/// </summary>
	public void ClearGoodsLink()
	{
		_goods = null;
		_producer = null;
		_country = null;
		IdGoods = 0;
		_isGoodsLoaded = false;
		allowViewInFilter = true;
		NotifyGoodsChanged();
	}

	/// <summary>
	/// Send notifications about goods property changes
	/// </summary>
	private void NotifyGoodsChanged()
	{
		// Raises a change for each link-dependent display column, so bound views re-read them and
		// trigger the lazy load.
		OnPropertyChanged("Difference");
		OnPropertyChanged("GoodsCode");
		OnPropertyChanged("GoodsName");
		OnPropertyChanged("ManufacturerName");
		OnPropertyChanged("CountryName");
	}

	/// <summary>
	/// Load goods information from the database.
	/// </summary>
	private void LoadGoodsInformation()
	{
		// With no link, goods, producer and country are not loaded here, so the name properties
		// return empty strings and Important and RegisterPrice fall back to the invoice line.
		if (_isGoodsLoaded || IdGoods == 0) return;

		try
		{
			// The order is required because the producer id comes from the goods record and the
			// country id comes from the producer record. A missing country is not treated as an
			// error, and CountryName then yields an empty string.
			var goodsBL = (GOODS_BL)BLProvider.Instance.GetBL(typeof(GOODS_BL));
			_goods = (GOODS)goodsBL.Load(IdGoods);
			if (_goods == null)
				throw new Exception(@"Товар не был найден, возможно он был удален.");

			var producerBL = (PRODUCER_BL)BLProvider.Instance.GetBL(typeof(PRODUCER_BL));
			_producer = (PRODUCER)producerBL.Load(_goods.ID_PRODUCER);
			if (_producer == null)
				throw new Exception(@"Производитель не был найден. Возможно он был удален.");

			var countryBL = (COUNTRY_BL)BLProvider.Instance.GetBL(typeof(COUNTRY_BL));
			_country = (COUNTRY)countryBL.Load(_producer.ID_COUNTRY);

			_isGoodsLoaded = true;
		}
		catch
		{
			// Any failure leaves the object unlinked and notifies the bound views before
			// rethrowing. Later reads return empty values without retrying, because IdGoods is now
			// 0.
			ClearGoodsLink();
			throw;
		}
	}

	/// <summary>
	/// Сравнивает имена со всех возможных сторон (лат-рус, рус-лат)
	/// </summary>
	/// <param name="x"></param>
	/// <param name="y"></param>
	/// <returns></returns>
	private bool IsNamesEqual(string x, string y)
	{
		// Example: "Aspirin-C" and "aspirin c" both become "ASPIRINC" and match before any
		// transliteration is tried.
		string _x = TrimSpecialSymbols(x).ToUpper();
		string _y = TrimSpecialSymbols(y).ToUpper();
		var xs = new List<string> {_x};
		// Every original and variant on one side is compared with every one on the other side, and
		// a single exact match is enough. Two names that clean down to empty strings count as
		// equal.
		xs.AddRange(TranslitHelper.GetTranslit(_x));

		var ys = new List<string> {_y};
		ys.AddRange(TranslitHelper.GetTranslit(_y));

		foreach (var b in xs)
		{
			foreach (var d in ys)
			{
				if (b == d)
				{
					return true;
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Удаляет все знаки препинания
	/// </summary>
	/// <param name="s"></param>
	/// <returns></returns>
	private string TrimSpecialSymbols(string s)
	{
		var sb = new StringBuilder(s.Length);

		foreach (char c in s)
		{
			// Spaces and all punctuation are dropped except single and double quotes.
			if (Char.IsLetterOrDigit(c) || c == '\'' || c == '"')
			{
				sb.Append(c);
			}
		}
		return sb.ToString();
	}

	#region ICloneable Members

	public object Clone()
	{
		// Going through the linking constructor means SetGoodsLink runs for the copy. The copy
		// therefore has FilterEnabled false and allowViewInFilter false, and it reloads its goods
		// data lazily on first read.
		var result = new DigitalInvoiceItem2GoodsLink(DigitalInvoiceItem, IdGoods, TrustSupplierGoodsInfo, ConcuredGoodsCode)
		             	{
		             		// Не отображаемые значения, но хранимые в объекте.
		             		_availibleChoices = new HashSet<long>(_availibleChoices)
		             	};
		return result;
	}

	#endregion

	#region Presentation properties

	/// <summary>
	/// Вычисление отличий описания строки ЭСЧФ и справочника.
	/// </summary>
	public string Difference
	{
		get
		{
			// Reading GoodsName and ManufacturerName can load from the database and can throw. "+"
			// means both the goods and manufacturer names match, "v" means one matches, and "-"
			// means neither does.
			bool b1 = IsNamesEqual(GoodsName.Trim(), DIGoodsName.Trim());
			bool b2 = IsNamesEqual(DIManufacturerName.Trim(), ManufacturerName.Trim());

			if (b1 && b2)
			{
				return @"+";
			}

			if (b1 || b2)
			{
				return @"v";
			}

			return @"-";
		}
	}

	public string DIGoodsCode
	{
		get { return DigitalInvoiceItem == null ? string.Empty : (DigitalInvoiceItem.GoodsCode ?? string.Empty); }
	}

	public string DIGoodsName
	{
		get { return DigitalInvoiceItem == null ? string.Empty : (DigitalInvoiceItem.Goods ?? string.Empty); }
	}

	public string DIManufacturerName
	{
		get { return DigitalInvoiceItem == null ? string.Empty : (DigitalInvoiceItem.Manufacturer ?? string.Empty); }
	}

	public string DICountryName
	{
		get { return DigitalInvoiceItem == null ? string.Empty : (DigitalInvoiceItem.Country ?? string.Empty); }
	}

	public string GoodsCode
	{
		get
		{
			LoadGoodsInformation();
			return _goods == null ? string.Empty : (_goods.CODE ?? string.Empty);
		}
	}

	public string GoodsName
	{
		get
		{
			LoadGoodsInformation();
			return _goods == null ? string.Empty : (_goods.NAME ?? string.Empty);
		}
	}

	public bool? Important
	{
		get
		{
			LoadGoodsInformation();
			if (_goods != null)
			{
				// A loaded goods record takes precedence over the invoice line's own flag. The
				// same rule applies to RegisterPrice below.
				return ralraRex.MetaData.Core.Utils.GetBool(_goods.IMPORTANT);
			}

			return DigitalInvoiceItem == null ? null : DigitalInvoiceItem.Important;
		}
	}

	public decimal? RegisterPrice
	{
		get
		{
			LoadGoodsInformation();
			if (_goods != null)
			{
				return _goods.REGISTER_PRICE;
			}

			return DigitalInvoiceItem == null ? null : DigitalInvoiceItem.RegisterPrice;
		}
	}

	public string ManufacturerName
	{
		get
		{
			LoadGoodsInformation();
			return _producer == null ? string.Empty : (_producer.NAME ?? string.Empty);
		}
	}

	public string CountryName
	{
		get
		{
			LoadGoodsInformation();
			return _country == null ? string.Empty : (_country.NAME ?? string.Empty);
		}
	}

	#endregion

	#region INotifyPropertyChanged Members

	private PropertyChangedEventHandler cp;

	public event PropertyChangedEventHandler PropertyChanged
	{
		add
		{
			// Lock-free subscribe: combine with a snapshot and publish only if cp is unchanged,
			// otherwise retry with the newer value.
			PropertyChangedEventHandler oldHandler, curHandler;
			do
			{
				oldHandler = cp;
				var newHandler = (PropertyChangedEventHandler) Delegate.Combine(oldHandler, value);
				curHandler = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref cp, newHandler, oldHandler);
			} while (curHandler != oldHandler);
		}

		remove
		{
			PropertyChangedEventHandler oldHandler, curHandler;
			do
			{
				oldHandler = cp;
				var newHandler = (PropertyChangedEventHandler) Delegate.Remove(oldHandler, value);
				curHandler = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref cp, newHandler, oldHandler);
			} while (curHandler != oldHandler);
		}
	}

	protected void OnPropertyChanged(string propName)
	{
		OnPropertyChanged(new PropertyChangedEventArgs(propName));
	}

	protected virtual void OnPropertyChanged(PropertyChangedEventArgs pcea)
	{
		// Invoking a local snapshot keeps a concurrent unsubscribe from turning the handler null
		// between the check and the call.
		PropertyChangedEventHandler propertyChanged = cp;

		if (propertyChanged != null)
		{
			propertyChanged(this, pcea);
		}
	}

	#endregion

	#region IDataErrorInfo Members

	public string Error
	{
		get
		{
			// Если ничего не выбрали и есть варианты
			if (IdGoods == 0 && _availibleChoices.Count > 0)
			{
				return @"Сопоставление товара невозможно при наличии более чем одного варианта.";
			}

			return string.Empty;
		}
	}

	/// <summary>
	/// Имя колонки - ничего не ругается.
	/// </summary>
	/// <param name="columnName"></param>
	/// <returns></returns>
	public string this[string columnName]
	{
		// Every column reports no error, so validation comes only from Error.
		get { return string.Empty; }
	}

	#endregion
}
}

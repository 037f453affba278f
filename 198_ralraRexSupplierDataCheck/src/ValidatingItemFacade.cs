/*
 * Exposes one checked item, its environment and, when available, its document details as typed
 * properties that are computed each time they are read. Most identifiers are resolved through the
 * entity cache into global ids or flags, while prices come straight from the item and the user and
 * roles come from SecurityContextEx.Context. Each read goes through a helper that throws
 * NotSupportedException when the needed source is null or a cached entity is missing. The static
 * map turns a pricing condition parameter name into the name of the property holding its value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.MetaData.Client;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.SupplierDataCheck.Interfaces;
using ralraRex.SupplierDataCheck.Models;

namespace ralraRex.SupplierDataCheck
{
	/// <summary>
	/// Окружение, параметры и ЛП, относительно которых необходимо провести проверку
	/// </summary>
	public class ValidatingItemFacade
	{
		/// <summary>
		/// Values are built with nameof, so renaming a property keeps the map in step. Keys are
		/// matched exactly and case-sensitively by the default string comparer. A duplicate key
		/// would make the initializer throw when the type is first used. PROVIDER and SUPPLIER lead
		/// to different properties, IdSupplier and IdGoodsSupplier, which resolve the supplier in
		/// different ways.
		/// </summary>
		private static readonly Dictionary<string, string> ParametersMap = new Dictionary<string, string>
		{
			{"PROVIDER_PRICE_W_NDS", nameof(SupplierPriceVat)},
			{"GOOD_GROUP", nameof(GoodsGroups)},
			{"GOOD_TYPE", nameof(IdGoodsKind)},
			{"ZNVLS", nameof(IsZnvls)},
			{"PKKN", nameof(IsPkkn)},
			{"OA", nameof(IsOa)},
			{"PROVIDER", nameof(IdSupplier)},
			{"REESTR_PRICE", nameof(ReestrPrice)},
			{"PROVIDER_PRICE_WO_NDS", nameof(SupplierPriceNoVat)},
			{"GOOD", nameof(IdGoods)},
			{"PRODUCER_COUNTRY", nameof(IdCountry)},
			{"RETAIL_VAT", nameof(RetailVat)},
			{"SUPPLIER_VAT", nameof(SupplierVat)},
			{"SUPPLIER_ADPRICE", nameof(SupplierMarkup)},
			{"PRODUCER", nameof(IdProducer)},
			{"PRODUCER_PRICE", nameof(ProducerPrice)},
			{"RETAIL_PRICE_VAT", nameof(RetailPriceVat)},
			{"Торговая марка/наименование", nameof(IdTradeName)},
			{"признак МИБП", nameof(IsMibp)},
			{"USER", nameof(IdUser)},
			{"STORE", nameof(IdStore)},
			{"CONTRACTOR_GROUP", nameof(ContractorGroups)},
			{"CONTRACTOR", nameof(IdContractor)},
			{"STORE_TYPE", nameof(IdStoreType)},
			{"META_ROLE", nameof(Roles)},
			{"SUPPLIER", nameof(IdGoodsSupplier)},
			{"STORE_TYPE_IN", nameof(IdStoreTypeIn)},
			{"STORE_IN", nameof(IdStoreIn)},
			{"STORE_TYPE_OUT", nameof(IdStoreTypeOut)},
			{"STORE_OUT", nameof(IdStoreOut)},
		};

		private readonly IEntityCache _cache;
		/// <summary>
		/// Null when the environment does not also implement the document details interface, or
		/// when the environment itself is null.
		/// </summary>
		private readonly SupplierDataCheck.ISupplierDataCheckEnvironmentDocumentDetails _documentDetails;
		private readonly SupplierDataCheck.ISupplierDataCheckEnvironment _environment;
		private readonly SupplierDataCheck.ISupplierDataCheckItem _item;

		/// <summary>
		/// Определяет базовый класс <see cref="ValidatingItemFacade"/>.
		/// </summary>
		/// <param name="environment">Окружение, в котором проводится проверка</param>
		/// <param name="item">ЛП</param>
		/// <param name="cache">Кеш сущностей, необходимых для проведения проверки</param>
		public ValidatingItemFacade(
			SupplierDataCheck.ISupplierDataCheckEnvironment environment,
			SupplierDataCheck.ISupplierDataCheckItem item,
			IEntityCache cache)
		{
			// Only the cache is checked here. A null environment or item is accepted and only
			// reported when a property that needs it is read.
			if (cache == null)
			{
				throw new ArgumentNullException(nameof(cache));
			}
			this._cache = cache;
			this._item = item;
			this._environment = environment;
			// The as cast yields null instead of throwing, so environments without document
			// details can still serve item-based and store-based properties.
			this._documentDetails = environment as SupplierDataCheck.ISupplierDataCheckEnvironmentDocumentDetails;
		}

		/// <summary>
		/// Страна
		/// </summary>
		public Guid IdCountry
		{
			get
			{
				// The item's IdGoods is the cache key for a GoodsProjection, and the projection's
				// global country id is returned. A null item or a goods id missing from the cache
				// throws NotSupportedException.
				return GetItemValueOrThrowException(
					_item,
					item => GetCacheValueOrThrowException<Guid, GoodsProjection>(item.IdGoods, g => g.IdCountryGlobal));
			}
		}

		/// <summary>
		/// Общий идентификатор товара
		/// </summary>
		public Guid IdGoods
		{
			get
			{
				// Returns the projection's IdGlobal, not the item's own IdGoods, so the result is
				// the goods id after it has been translated through the cache.
				return GetItemValueOrThrowException(
					_item,
					item => GetCacheValueOrThrowException<Guid, GoodsProjection>(item.IdGoods, g => g.IdGlobal));
			}
		}

		/// <summary>
		/// Группы товаров
		/// </summary>
		public List<Guid> GoodsGroups
		{
			get
			{
				return GetItemValueOrThrowException(
					_item,
					item => GetCacheValueOrThrowException<List<Guid>, GoodsProjection>(item.IdGoods, g => g.Groups));
			}
		}

		/// <summary>
		/// Вид товара
		/// </summary>
		public Guid IdGoodsKind
		{
			get
			{
				return GetItemValueOrThrowException(_item,
					item => GetCacheValueOrThrowException<Guid, GoodsProjection>(item.IdGoods,
						g => g.IdGoodsKindGlobal));
			}
		}

		/// <summary>
		/// Производитель
		/// </summary>
		public Guid IdProducer
		{
			get
			{
				return GetItemValueOrThrowException(
					_item,
					item => GetCacheValueOrThrowException<Guid, GoodsProjection>(item.IdGoods, g => g.IdProducerGlobal));
			}
		}

		/// <summary>
		/// Склад
		/// </summary>
		public Guid IdStore
		{
			get
			{
				// Store properties take their key from the environment, not the item. A null
				// environment throws before the cache is queried.
				return GetEnvironmentValueOrThrowException(
					_environment,
					environment => GetCacheValueOrThrowException<Guid, StoreProjection>(environment.IdStore, s => s.IdGlobal));
			}
		}

		/// <summary>
		/// Тип склада
		/// </summary>
		public Guid IdStoreType
		{
			get
			{
				return GetEnvironmentValueOrThrowException(
					_environment,
					environment => GetCacheValueOrThrowException<Guid, StoreProjection>(environment.IdStore, s => s.IdStoreTypeGlobal));
			}
		}

		/// <summary>
		/// Склад-получатель
		/// </summary>
		public Guid IdStoreIn
		{
			get
			{
				// Uses the environment's IdStoreIn as the key. If that id is absent from the
				// cache, the read throws even when IdStore resolves.
				return GetEnvironmentValueOrThrowException(
					_environment,
					environment => GetCacheValueOrThrowException<Guid, StoreProjection>(environment.IdStoreIn, s => s.IdGlobal));
			}
		}

		/// <summary>
		/// Тип склада-получателя
		/// </summary>
		public Guid IdStoreTypeIn
		{
			get
			{
				return GetEnvironmentValueOrThrowException(
					_environment,
					environment => GetCacheValueOrThrowException<Guid, StoreProjection>(environment.IdStoreIn, s => s.IdStoreTypeGlobal));
			}
		}

		/// <summary>
		/// Склад-отправитель
		/// </summary>
		public Guid IdStoreOut
		{
			get
			{
				return GetEnvironmentValueOrThrowException(
					_environment,
					environment => GetCacheValueOrThrowException<Guid, StoreProjection>(environment.IdStoreOut, s => s.IdGlobal));
			}
		}

		/// <summary>
		/// Тип склада-отправителя
		/// </summary>
		public Guid IdStoreTypeOut
		{
			get
			{
				return GetEnvironmentValueOrThrowException(
					_environment,
					environment => GetCacheValueOrThrowException<Guid, StoreProjection>(environment.IdStoreOut, s => s.IdStoreTypeGlobal));
			}
		}

		/// <summary>
		/// Поставщик (может быть получен двумя способами - для разных сценариев)
		/// </summary>
		public Guid IdSupplier
		{
			get
			{
				// Environment is checked directly rather than through a helper, because its Source
				// must be read before the data source can be chosen.
				var env = _environment;
				if (env == null)
				{
					throw new NotSupportedException("ISupplierDataCheckEnvironment is null");
				}
				// For the listed sources the supplier is the item's IdSupplier. For any other
				// source it is the document details' IdSupplier. For example, Revaluation reads
				// from the item, while a source outside the list whose environment lacks document
				// details throws NotSupportedException naming the environment type.
				var source = env.Source;
				// из item
				if (new[]
				{
					SupplierDataCheck.SupplierDataCheckSource.Movement,
					SupplierDataCheck.SupplierDataCheckSource.InterfirmMovement,
					SupplierDataCheck.SupplierDataCheckSource.InterfirmMovementAcceptanceAct,
					SupplierDataCheck.SupplierDataCheckSource.ActReturnFromBuyer,
					SupplierDataCheck.SupplierDataCheckSource.Revaluation,
					SupplierDataCheck.SupplierDataCheckSource.ImportRemains,
					SupplierDataCheck.SupplierDataCheckSource.InventoryVed,
					SupplierDataCheck.SupplierDataCheckSource.LabelPrint
				}
				.Contains(source))
				{
					// Both branches resolve a ContractorProjection and return its IdGlobal, so
					// callers get the same kind of id whichever source is used.
					return GetItemValueOrThrowException(_item, 
						item => GetCacheValueOrThrowException<Guid, ContractorProjection>(item.IdSupplier, g => g.IdGlobal));
				}
				// из details
				return GetDetailValueOrThrowException(_documentDetails, details => GetCacheValueOrThrowException<Guid, ContractorProjection>(details.IdSupplier, c => c.IdGlobal));
			}
		}

		/// <summary>
		/// Торговая марка/наименование
		/// </summary>
		public Guid IdTradeName
		{
			get { return GetItemValueOrThrowException(_item, item => GetCacheValueOrThrowException<Guid, GoodsProjection>(item.IdGoods, g => g.IdTradeNameGlobal)); }
		}

		/// <summary>
		/// Авторизованный пользователь
		/// </summary>
		public Guid IdUser
		{
			get
			{
				// The null-conditional operator sends a missing context and a missing user to the
				// same exception.
				var user = SecurityContextEx.Context?.User;
				if (user == null)
				{
					throw new NotSupportedException("SecurityContextEx.Context?.User is null");
				}
				return user.Id_user_global;
			}
		}

		/// <summary>
		/// МИБП
		/// </summary>
		public bool IsMibp
		{
			get { return GetItemValueOrThrowException(_item, item => GetCacheValueOrThrowException<bool, GoodsProjection>(item.IdGoods, g => g.IsMibp)); }
		}

		/// <summary>
		/// ОА
		/// </summary>
		public bool IsOa
		{
			get { return GetItemValueOrThrowException(_item, item => GetCacheValueOrThrowException<bool, GoodsProjection>(item.IdGoods, g => g.IsOa)); }
		}

		/// <summary>
		/// ПККН
		/// </summary>
		public bool IsPkkn
		{
			get { return GetItemValueOrThrowException(_item, item => GetCacheValueOrThrowException<bool, GoodsProjection>(item.IdGoods, g => g.IsPkkn)); }
		}

		/// <summary>
		/// ЖНВЛС
		/// </summary>
		public bool IsZnvls
		{
			get { return GetItemValueOrThrowException(_item, item => GetCacheValueOrThrowException<bool, GoodsProjection>(item.IdGoods, g => g.IsZnvls)); }
		}

		/// <summary>
		/// Цена производителя
		/// </summary>
		public decimal ProducerPrice
		{
			// Price properties read the item directly, with no cache lookup, so only a null item
			// makes them throw.
			get { return GetItemValueOrThrowException(_item, item => item.ProducerPrice); }
		}

		/// <summary>
		/// Предельная цена ГРЛС
		/// </summary>
		public decimal ReestrPrice
		{
			// Read from the item's RegisterPrice. The map reaches it through the REESTR_PRICE key.
			get { return GetItemValueOrThrowException(_item, item => item.RegisterPrice); }
		}

		/// <summary>
		/// РЦ(с НДС)
		/// </summary>
		public decimal RetailPriceVat
		{
			get { return GetItemValueOrThrowException(_item, item => item.RetailPriceVat); }
		}

		/// <summary>
		/// НДС РЦ
		/// </summary>
		public decimal RetailVat
		{
			get { return GetItemValueOrThrowException(_item, item => item.RetailVat); }
		}

		/// <summary>
		/// Наценка поставщика
		/// </summary>
		public decimal SupplierMarkup
		{
			// Read from the item's SupplierAdprice. The map reaches it through the
			// SUPPLIER_ADPRICE key.
			get { return GetItemValueOrThrowException(_item, item => item.SupplierAdprice); }
		}

		/// <summary>
		/// Цена поставщика (без НДС)
		/// </summary>
		public decimal SupplierPriceNoVat
		{
			get { return GetItemValueOrThrowException(_item, item => item.SupplierPriceNoVat); }
		}

		/// <summary>
		/// Цена поставщика (с НДС)
		/// </summary>
		public decimal SupplierPriceVat
		{
			get { return GetItemValueOrThrowException(_item, item => item.SupplierPriceVat); }
		}

		/// <summary>
		/// НДС поставщика
		/// </summary>
		public decimal SupplierVat
		{
			get { return GetItemValueOrThrowException(_item, item => item.SupplierVat); }
		}

		/// <summary>
		/// Контрагент
		/// </summary>
		public Guid IdContractor
		{
			// Requires document details. The contractor id is a key into the cache, and the
			// contractor's global id is returned.
			get { return GetDetailValueOrThrowException(_documentDetails, details => GetCacheValueOrThrowException<Guid, ContractorProjection>(details.IdContractor, c => c.IdGlobal)); }
		}

		/// <summary>
		/// Группы контрагентов
		/// </summary>
		public List<Guid> ContractorGroups
		{
			get
			{
				return GetDetailValueOrThrowException(_documentDetails, 
					details => GetCacheValueOrThrowException<List<Guid>, ContractorProjection>(
						details.IdContractor, 
						c => c.Groups));
			}
		}

		/// <summary>
		/// Роли авторизованного пользователя
		/// </summary>
		public List<Guid> Roles
		{
			get
			{
				var securityProvider = SecurityContextEx.Context?.SecurityProvider;
				if (securityProvider == null)
				{
					throw new NotSupportedException("SecurityContextEx.Context?.SecurityProvider is null");
				}
				// A null role list gives an empty list rather than an exception. Each role's
				// Id_role is turned into a Guid with Guid.Parse, which throws FormatException on
				// text that is not a GUID.
				var roleList = securityProvider.RoleList();
				return roleList == null 
					? new List<Guid>() 
					: securityProvider.RoleList().Select(role => Guid.Parse(role.Id_role)).ToList();
			}
		}

		/// <summary>
		/// Поставщик
		/// </summary>
		public Guid IdGoodsSupplier
		{
			get
			{
				// The supplier is taken from the lot: the item's IdLotGlobal is the cache key for
				// a LotProjection. This can differ from IdSupplier, which goes through a
				// contractor.
				return GetItemValueOrThrowException(_item,
					item => GetCacheValueOrThrowException<Guid, LotProjection>(item.IdLotGlobal,
						l => l.IdSupplierGlobal));
			}
		}

		/// <summary>
		/// Преобразует сервисное имя параметра в имя свойства с значением этого параметра
		/// </summary>
		/// <param name="param">Параметр</param>
		/// <returns>Имя свойства из этого класса</returns>
		/// <exception cref="InvalidOperationException"></exception>
		public static string MapParameterToProperty(PRICING_CONDITION_PARAM param)
		{
			string propertyName;
			// Lookup uses NAME only, and the ID appears only in the error message. For example,
			// NAME "GOOD" returns "IdGoods", while an unlisted name throws
			// InvalidOperationException. A null NAME makes the dictionary throw
			// ArgumentNullException.
			if (!ParametersMap.TryGetValue(param.NAME, out propertyName))
			{
				throw new InvalidOperationException($"Unknown PRICING_CONDITION_PARAM, ID: {param.ID_PRICING_CONDITION_PARAM}, NAME: '{param.NAME}'");
			}
			return propertyName;
		}

		/// <summary>
		/// The selector runs only after the null check, so the lambdas in the properties can
		/// dereference the item without checking it themselves.
		/// </summary>
		private T GetItemValueOrThrowException<T>(
			SupplierDataCheck.ISupplierDataCheckItem item,
			Func<SupplierDataCheck.ISupplierDataCheckItem, T> func)
		{
			if (item == null)
			{
				throw new NotSupportedException("ISupplierDataCheckItem is null");
			}
			return func(item);
		}

		/// <summary>
		/// Same guard as for the item, applied to the environment for the store properties.
		/// </summary>
		private T GetEnvironmentValueOrThrowException<T>(
			SupplierDataCheck.ISupplierDataCheckEnvironment environment,
			Func<SupplierDataCheck.ISupplierDataCheckEnvironment, T> func)
		{
			if (environment == null)
			{
				throw new NotSupportedException("ISupplierDataCheckEnvironment is null");
			}
			return func(environment);
		}

		private T GetDetailValueOrThrowException<T>(
			SupplierDataCheck.ISupplierDataCheckEnvironmentDocumentDetails details,
			Func<SupplierDataCheck.ISupplierDataCheckEnvironmentDocumentDetails, T> func)
		{
			// Details can be null for two reasons, and the two messages tell them apart: no
			// environment at all, or an environment type that does not implement the document
			// details interface.
			if (details == null)
			{
				if (_environment == null)
				{
					throw new NotSupportedException("ISupplierDataCheckEnvironment is null");
				}
				throw new NotSupportedException(
					string.Format(
						"{0} doesn't support ISupplierDataCheckEnvironmentDocumentDetails",
						_environment.GetType()));
			}
			return func(details);
		}

		/// <summary>
		/// The key is passed as object so that the item, environment and lot ids can all be used. A
		/// null entity from the cache becomes a NotSupportedException that names the entity type
		/// and the key. The selector runs only on a non-null entity.
		/// </summary>
		private TResult GetCacheValueOrThrowException<TResult, TEntity>(object key, Func<TEntity, TResult> func)
		{
			var entity = _cache.GetEntity<TEntity>(key);
			if (entity == null)
			{
				throw new NotSupportedException($"{typeof(TEntity)} with Id {key} not found");
			}
			return func(entity);
		}
	}
}

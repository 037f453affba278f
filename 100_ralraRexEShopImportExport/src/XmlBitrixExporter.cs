/*
 * Builds the XML packets that exchange catalog, offer, price, stock, order, reference and
 * contractor data with a 1C-Bitrix site, from data pulled through injected data managers. Each
 * protected Get method loads source records for a timestamp, where zero means a full export and
 * any other value marks the packet as changes only. Get methods fill the model objects with fixed
 * names, flags and values from the configuration. The public Export methods turn each resulting
 * model into an XML string with one shared writer setting. Catalog-style exports are lazy
 * iterators that split records into packets of at most MaxQuantityPerPack items, while orders and
 * references come out as one document each.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.EShop.ImportExport.Interfaces;
using ralraRex.EShop.ImportExport.Models;
using ralraRex.EShop.ImportExport.Models.Contractors;
using ralraRex.EShop.ImportExport.Models.Dictionaries;
using ralraRex.EShop.ImportExport.Models.Dictionaries.Catalog;
using ralraRex.EShop.ImportExport.Models.Dictionaries.Сlassifier;
using ralraRex.EShop.ImportExport.Models.Orders;
using ralraRex.EShop.ImportExport.Models.PList;
using ralraRex.EShop.ImportExport.Models.References;
using ralraRex.MetaData;
using Newtonsoft.Json;
using ClassifierProperty = ralraRex.EShop.ImportExport.Models.ClassifierProperty;
using Order = ralraRex.EShop.ImportExport.Models.Orders.Order;

namespace ralraRex.EShop.ImportExport
{
	/// <summary>
	/// Implements IBitrixExporter; holds no mutable state of its own apart from the injected
	/// collaborators, so every Export call rebuilds its packets from fresh data-manager queries.
	/// </summary>
	public class XmlBitrixExporter : IBitrixExporter
	{
		#region Переменные

		/// <summary>
		/// Supplies every id, name, schema version, formation date, currency and the pack size used
		/// when packets are built; all packet roots read SchemaVersion and FormationDate from here.
		/// </summary>
		private readonly IBitrixConfiguration _bitrixConfiguration;
		/// <summary>
		/// Source of goods, groups, units, offers, prices, remains and contractors, and the target
		/// of UpdateEshopGoods.
		/// </summary>
		private readonly ICatalogsDataManager _catalogsDataManager;
		/// <summary>
		/// Source of orders and, per order, its items and persons, looked up by PrinoToId.
		/// </summary>
		private readonly IOrdersDataManager _ordersDataManager;
		/// <summary>
		/// Source of regions, stores and delivery methods for the references document.
		/// </summary>
		private readonly IReferencesDataManager _referencesDataManager;
		/// <summary>
		/// Maps an order's own status to the value placed in the order's status property.
		/// </summary>
		private readonly IStatusConverter _statusConverter;
		/// <summary>
		/// One settings instance is passed to every Serialize call, so all documents are written as
		/// UTF-8 and indented; changing it changes the output of every export.
		/// </summary>
		private readonly System.Xml.XmlWriterSettings _xmlSettings = new System.Xml.XmlWriterSettings
		                                                             	{
		                                                             		Encoding = System.Text.Encoding.UTF8,
		                                                             		Indent = true
		                                                             	};

		#endregion // Переменные

		#region Конструкторы

		/// <summary>
		/// Выгрузка данных для сайта на базе технологии «1С­-Битрикс»
		/// </summary>
		/// <param name="catalogsDataManager">Каталоги</param>
		/// <param name="ordersDataManager">Заказы</param>
		/// <param name="referencesDataManager">Справочники</param>
		/// <param name="bitrixConfiguration">Конфигурация XML</param>
		/// <param name="statusConverter">Конвертер статусов заказов</param>
		public XmlBitrixExporter(ICatalogsDataManager catalogsDataManager, IOrdersDataManager ordersDataManager, IReferencesDataManager referencesDataManager,
			IBitrixConfiguration bitrixConfiguration, IStatusConverter statusConverter)
		{
			// All five dependencies are required; the checks make a missing one fail here with its
			// parameter name rather than later during an export.
			if (catalogsDataManager == null)
				throw new ArgumentNullException("catalogsDataManager");

			if (ordersDataManager == null)
				throw new ArgumentNullException("ordersDataManager");

			if (referencesDataManager == null) 
				throw new ArgumentNullException("referencesDataManager");

			if (bitrixConfiguration == null)
				throw new ArgumentNullException("bitrixConfiguration");

			if (statusConverter == null)
				throw new ArgumentNullException("statusConverter");

			_catalogsDataManager = catalogsDataManager;
			_ordersDataManager = ordersDataManager;
			_referencesDataManager = referencesDataManager;
			_bitrixConfiguration = bitrixConfiguration;
			_statusConverter = statusConverter;
		}

		#endregion // Конструкторы

		#region Методы построения классификатора

		/// <summary>
		/// Turns tree nodes into GoodsGroup objects whose nested GoodsGroupList mirrors the tree,
		/// recursing once per level; the Item objects themselves are changed and returned, not
		/// copied. Null or empty input yields an empty list, never null.
		/// </summary>
		private static List<GoodsGroup> AddChilds(IEnumerable<TreeItem<GoodsGroup>> source)
		{
			var result = new List<GoodsGroup>();

			if (source == null) return result;

			IList<TreeItem<GoodsGroup>> sourceList;

			// A source that is already an IList is used as is; any other sequence is materialized
			// once so that Count and the loop do not enumerate it twice.
			if ((sourceList = source as IList<TreeItem<GoodsGroup>>) == null)
			{
				sourceList = source.ToList();
			}

			if (sourceList.Count <= 0) return result;

			foreach (var group in sourceList)
			{
				// Every node's Item goes into the result in source order, whether or not it has
				// children.
				GoodsGroup goodGroup = group.Item;

				// A node with null or empty Children is a leaf and is added without touching its
				// GoodsGroupList, so whatever value the item already held there stays.
				if (group.Children == null)
				{
					result.Add(goodGroup);
					continue;
				}

				if (!group.Children.Any())
				{
					result.Add(goodGroup);
					continue;
				}

				// Children are converted first and attached to the parent, so a chain A > B > C
				// ends up as A.GoodsGroupList = [B] and B.GoodsGroupList = [C].
				goodGroup.GoodsGroupList = AddChilds(group.Children);
				result.Add(goodGroup);
			}

			return result;
		}

		/// <summary>
		/// Builds the first dictionaries packet: the classifier with the group tree, three declared
		/// goods properties, one price type and the units, plus a catalog block without goods. Both
		/// delegates are called with the same timestamp and are required.
		/// </summary>
		private Dictionaries MakeDictionaries(bool isOnlyChanges, long catalogsTimestamp, Func<long, List<GoodsGroup>> delGoodsGroup
			, Func<long, List<Unit>> delUnit)
		{
			if (delGoodsGroup == null) 
				throw new ArgumentNullException("delGoodsGroup");

			if (delUnit == null) 
				throw new ArgumentNullException("delUnit");

			// The group list from delGoodsGroup is arranged into a tree keyed by Id and ParentId
			// and then nested by AddChilds before it is placed in the classifier.
			var dictonaries = new Dictionaries
			                  	{
			                  		SchemaVersion = _bitrixConfiguration.RootSchemaVersion,
			                  		FormationDate = _bitrixConfiguration.FormationDate,
			                  		ClassifierBlock = new Сlassifier
			                  		                  	{
			                  		                  		IsOnlyChanges = isOnlyChanges,
			                  		                  		ClassifierId = _bitrixConfiguration.ClassifierId,
			                  		                  		Name = _bitrixConfiguration.CatalogName,
			                  		                  		GoodsGroupList = AddChilds(delGoodsGroup(catalogsTimestamp).GenerateTree(c => c.Id, c => c.ParentId)),
			                  		                  		PropertyList =
			                  		                  			new List<Models.ClassifierProperty>
			                  		                  			{
																		new Models.ClassifierProperty
																		{
																			// These property ids are the ones GetDictionaries
																			// writes on every good; each is declared as a
																			// single-valued string property with version 1.
																			Id = "ID_GOODS",
																			VersionNumber = "1",
																			DeletionFlag = false,
																			Name = "ID_GOODS",
																			IsMultiple = false,
																			ValueType = "Строка"
																		},
			                  		                  				new Models.ClassifierProperty
			                  		                  				{
			                  		                  					Id = "PrinotoCustom",
			                  		                  					VersionNumber = "1",
			                  		                  					DeletionFlag = false,
			                  		                  					Name = "PrinotoCustom",
			                  		                  					IsMultiple = false,
			                  		                  					ValueType = "Строка"
			                  		                  				},
                                                                          new Models.ClassifierProperty
			                  		                  				{
			                  		                  					Id = "PRIZNAK_RECEPTURNYY",
			                  		                  					VersionNumber = "1",
			                  		                  					DeletionFlag = false,
                                                                            Name = "PRIZNAK_RECEPTURNYY",
			                  		                  					IsMultiple = false,
			                  		                  					ValueType = "Строка"
			                  		                  				}
			                  		                  			},
			                  		                  		PriceTypeList = new List<PriceType>
			                  		                  		                	{
			                  		                  		                		new Models.Dictionaries.Сlassifier.PriceType
			                  		                  		                		{
			                  		                  		                			// Uses the same PriceTypeId that GetPrices assigns
			                  		                  		                			// to every price offer, so prices refer to this
			                  		                  		                			// declared type; the tax block marks VAT as
			                  		                  		                			// included.
			                  		                  		                			Id = _bitrixConfiguration.PriceTypeId,
			                  		                  		                			VersionNumber = "1",
			                  		                  		                			DeletionFlag = false,
			                  		                  		                			Name = "Тип цены еФарма",
			                  		                  		                			Currency = _bitrixConfiguration.DefaultCurrency,
			                  		                  		                			TaxBlock =
			                  		                  		                				new Tax
			                  		                  		                				{
			                  		                  		                					IsConsidered = true,
			                  		                  		                					Name = "НДС"
			                  		                  		                				}
			                  		                  		                		}
			                  		                  		                	},
			                  		                  		UnitList = delUnit(catalogsTimestamp)
			                  		                  	},
			                  		CatalogBlock = new Models.Dictionaries.Catalog.Catalog
			                  		               	{
			                  		               		IsOnlyChanges = isOnlyChanges,
			                  		               		Id = _bitrixConfiguration.CatalogId,
			                  		               		ClassifierId = _bitrixConfiguration.ClassifierId,
			                  		               		Name = _bitrixConfiguration.CatalogName,
			                  		               		Description = _bitrixConfiguration.CatalogName
			                  		               	}
			                  	};

			// The catalog block here only carries ids and names; goods follow in separate packets
			// from CreateDictionariesPacket.
			return dictonaries;
		}

		/// <summary>
		/// Lazy iterator: nothing is loaded until the first MoveNext, and then the goods-to-group
		/// map is read, the classifier packet is yielded, and goods follow in packets of
		/// MaxQuantityPerPack. Callers must consume each packet before asking for the next one,
		/// because the goods buffer is reused.
		/// </summary>
		protected IEnumerable<Dictionaries> GetDictionaries(
			long catalogsTimestamp,
			Func<long, IEnumerable<Good>> getGoods,
			Func<long, List<GoodsGroup>> getGoodsGroup,
			Func<long, Dictionary<Guid, List<long>>> getGoodsToGroup,
			Func<long, List<Unit>> getUnit)
		{
			// Loaded once per enumeration and keyed by good Id; a good absent from the map gets no
			// group ids.
			var goodsToGroup = getGoodsToGroup(catalogsTimestamp);

			// The first packet is flagged as changes only whenever catalogsTimestamp is non-zero;
			// zero produces a full classifier.
			yield return MakeDictionaries(catalogsTimestamp != 0, catalogsTimestamp, getGoodsGroup, getUnit);

			// Buffer for the current pack; it is handed to CreateDictionariesPacket and cleared
			// after each yield.
			var goodList = new List<Good>();

			foreach (var good in getGoods(catalogsTimestamp))
			{
				// Goods without an entry receive null rather than an empty list.
				good.GoodsGroupIdList = goodsToGroup.ContainsKey(good.Id)
					? goodsToGroup[good.Id]
					: null;

				// The same object as good; every following assignment changes the instance
				// returned by getGoods.
				Good curgood = good;

				var propertyList = new List<CatalogProperty>();
				// Property ids ID_GOODS, PrinotoCustom and PRIZNAK_RECEPTURNYY must match the
				// classifier property ids declared in MakeDictionaries.
				propertyList.Add(new CatalogProperty
					{
						Id = "ID_GOODS",
						Value = curgood.IdGoods.ToString()
					});
				// Custom is stored as its JSON serialization in a string property value.
				propertyList.Add(new CatalogProperty
				{
					Id = "PrinotoCustom",
					Value = JsonConvert.SerializeObject(curgood.Custom)
				});
				// The property id comes from configuration, and the value is the good's Id in its
				// default string form.
				propertyList.Add(new CatalogProperty
				{
					Id = _bitrixConfiguration.GoodId,
					Value = curgood.Id.ToString()
				});
				// The prescription flag becomes the string "Y" or "N".
				propertyList.Add(new CatalogProperty
				{
					Id = "PRIZNAK_RECEPTURNYY",
					Value = curgood.IsPrescription ? "Y" : "N"
				});
				// The list replaces any PropertyList the good already had, so each good carries
				// exactly these four properties.
				curgood.PropertyList = propertyList;

				curgood.TaxRateList = new List<TaxRate>
			                                 		{
			                                 			new TaxRate
			                                 				{
			                                 					// One tax rate per good; the cast to int drops any
			                                 					// fractional part of TaxTypeRate, so 18.9 would be
			                                 					// written as 18.
			                                 					Name = curgood.TaxTypeName,
			                                 					Rate = (int)curgood.TaxTypeRate
			                                 				}
			                                 		};

				curgood.AttributeList = new List<NameValuePair>
				                        	{
				                        		new NameValuePair
				                        			{
				                        				// Fixed attribute list: the item kind is always
				                        				// "Товар", and the other five values are copied from
				                        				// the good as they are, including null values.
				                        				Name = "ВидНоменклатуры",
				                        				Value = "Товар"
				                        			},
				                        		new NameValuePair
				                        			{
				                        				Name = "Лек.форма",
				                        				Value = curgood.CureForm
				                        			},
				                        		new NameValuePair
				                        			{
				                        				Name = "МНН форма",
				                        				Value = curgood.SubstanceName
				                        			},
                                                    new NameValuePair
				                        			{
				                        				Name = "МНН Лат",
				                        				Value = curgood.SubstanceNameLat
				                        			},
				                        		new NameValuePair
				                        			{
				                        				Name = "Дозировка",
				                        				Value = curgood.Dosage
				                        			},
                        			new NameValuePair
				                        			{
				                        				Name = "Код",
				                        				Value = curgood.Code
				                        			}
				                        	};

				// Barcode and vendor code are always sent empty, whatever the source good held.
				curgood.Barcode = string.Empty;
				curgood.VendorCode = string.Empty;

				goodList.Add(curgood);

				// With MaxQuantityPerPack = 500 and 1200 goods, packets of 500 and 500 are yielded
				// here and 200 after the loop, so the caller gets four packets counting the
				// classifier one.
				if (goodList.Count < _bitrixConfiguration.MaxQuantityPerPack) continue;

				// The packet holds this same list object, not a copy; ExportDictionaries
				// serializes each packet before the iterator resumes, which is what keeps its
				// contents intact.
				yield return CreateDictionariesPacket(true, goodList);
				
				// Clearing reuses the buffer for the next pack; a packet still held by the caller
				// would see its goods disappear at this point.
				goodList.Clear();
			}

			// The remainder check means no goods-only packet is produced when the last pack was
			// exactly full or there were no goods.
			if (goodList.Count > 0)
				yield return CreateDictionariesPacket(true, goodList);
		}

		/// <summary>
		/// Wraps a pack of goods in a dictionaries root with the catalog block only; the classifier
		/// block is left unset here.
		/// </summary>
		private Dictionaries CreateDictionariesPacket(bool isOnlyChanges, List<Good> goodList)
		{
			return new Dictionaries
				{
					SchemaVersion = _bitrixConfiguration.RootSchemaVersion,
					FormationDate = _bitrixConfiguration.FormationDate,
					CatalogBlock = new Models.Dictionaries.Catalog.Catalog
						{
							IsOnlyChanges = isOnlyChanges,
							Id = _bitrixConfiguration.CatalogId,
							ClassifierId = _bitrixConfiguration.ClassifierId,
							Name = _bitrixConfiguration.CatalogName,
							GoodList = goodList,
							Description = _bitrixConfiguration.CatalogName
						}
				};
		}

		#endregion // Методы построения классификатора

		#region Метод построения заказов

		/// <summary>
		/// Builds one orders document covering every order returned for the timestamp, with items,
		/// persons, buyer contractors and a converted status filled in per order. Returns null when
		/// there are no orders, which ExportOrders passes through.
		/// </summary>
		protected OrdersRoot GetOrders(long ordersTimestamp)
		{
			// Two further data-manager calls are made per order below, so an export of N orders
			// makes 2N + 1 calls.
			List<Order> orderList = _ordersDataManager.GetOrders(ordersTimestamp);
			
			// An empty result produces no document at all rather than an empty OrdersRoot.
			if (!orderList.Any()) return null;
			
			foreach (Order order in orderList)
			{
				// Items and persons are fetched by PrinoToId, not by the order's other ids.
				order.OrderItems = _ordersDataManager.GetOrderItems(order.PrinoToId);
				order.Persons = _ordersDataManager.GetOrderPersons(order.PrinoToId);

				order.ContractorList = new List<Models.Contractors.Contractor>();

				// Each person becomes one contractor in the buyer role; an order with two persons
				// gets two contractors.
				foreach (Person person in order.Persons)
				{
					var contractor = new Models.Contractors.Contractor
						{
							Id = person.Id,
							Name = person.Name,
							FullName = person.FullName,
							Role = "Покупатель",
							ContactList = new List<Contact>
								{
									new Contact
										{
											// Every buyer gets exactly two contacts, email and
											// work phone, even when the person's value is null or
											// empty.
											Type = "Электронная почта",
											Value = person.Email
										},
									new Contact
										{
											Type = "Телефон рабочий",
											Value = person.Phone
										}
								}
						};

					order.ContractorList.Add(contractor);
				}

				// Currency comes from configuration and the rate is fixed at 1.0, so amounts are
				// treated as already in that currency.
				order.Currency = _bitrixConfiguration.DefaultCurrency;
				order.Rate = 1.0M;
				order.Role = "Продавец";

				order.BusinessTransaction = "Заказ товара";

				order.Props = new List<NameValuePair>
					{
						new NameValuePair
							{
								// The status sent to the site is whatever ConvertToBitrixStatus
								// returns for the order's Status.
								Name = "Статуса заказа ИД",
								Value = _statusConverter.ConvertToBitrixStatus(order.Status)
							}
					};
			}
			
			// Date, time, separator, sum and quantity formats come from configuration and apply to
			// the whole document.
			return new OrdersRoot
				{
					SchemaVersion = _bitrixConfiguration.RootSchemaVersion,
					FormationDate = _bitrixConfiguration.FormationDate,

					DateFormat = _bitrixConfiguration.DateFormat,
					TimeFormat = _bitrixConfiguration.TimeFormat,
					DateTimeSeparator = _bitrixConfiguration.DateTimeSeparator,
					SumFormat = _bitrixConfiguration.SumFormat,
					QuantityFormat = _bitrixConfiguration.QuantityFormat,

					OrderList = orderList
				};
		}
		#endregion // Метод построения заказов

		#region Методы построения справочников

		/// <summary>
		/// Builds a single references document with three references in fixed order: regions,
		/// stores and delivery methods. Each reference declares its properties by Id, and each
		/// element lists values whose Name matches one of those Ids.
		/// </summary>
		protected ReferencesRoot GetReferences(long referencesTimestamp)
		{
			// Регионы и склады
			List<RegionReference> regions = _referencesDataManager.GetRegions(referencesTimestamp);
			// Every region gets the same fixed flags: prescription orders, operator confirmation,
			// intervals, pickup and card and cash payment all true, and IS_STOCK false; only the
			// name, code, id and default store vary.
			List<ReferenceElement> regionElements = regions.Select(region => new ReferenceElement
			                                                                 	{
			                                                                 		Id = region.Id,
			                                                                 		VersionNumber = region.VersionNumber,
			                                                                 		Props = new List<NameValuePair>
			                                                                 		        	{
																								new NameValuePair
			                                                                 		        			{
			                                                                 		        				// These Name values must equal the ReferenceProperty
			                                                                 		        				// Ids declared in regionReference for the values to
			                                                                 		        				// line up with their declarations.
			                                                                 		        				Name = "Наименование",
			                                                                 		        				Value = region.Name
			                                                                 		        			},
			                                                                 		        		new NameValuePair
			                                                                 		        			{
			                                                                 		        				Name = "CODE",
			                                                                 		        				Value = region.Mnemocode
			                                                                 		        			},
                                                                                            new NameValuePair
			                                                                 		        			{
			                                                                 		        				Name = "ORDER_PRESCRIPT",
			                                                                 		        				BoolValue = true
			                                                                 		        			},
                                                                                            new NameValuePair
			                                                                 		        			{
			                                                                 		        				Name = "IS_STOCK",
			                                                                 		        				BoolValue = false
			                                                                 		        			},
                                                                                            new NameValuePair
			                                                                 		        			{
			                                                                 		        				Name = "IS_DELIVERS_ORDER",
			                                                                 		        				BoolValue = true
			                                                                 		        			},
                                                                                            new NameValuePair
			                                                                 		        			{
			                                                                 		        				Name = "IS_INTERVAL",
			                                                                 		        				BoolValue = true
			                                                                 		        			},
                                                                                            new NameValuePair
			                                                                 		        			{
			                                                                 		        				Name = "IS_PICKUP_ORDERS",
			                                                                 		        				BoolValue = true
			                                                                 		        			},
                                                                                            new NameValuePair
			                                                                 		        			{
			                                                                 		        				Name = "IS_CARD_PAY_ORDER",
			                                                                 		        				BoolValue = true
			                                                                 		        			},
                                                                                            new NameValuePair
			                                                                 		        			{
			                                                                 		        				Name = "IS_CASH_PAY_ORDER",
			                                                                 		        				BoolValue = true
			                                                                 		        			},
			                                                                 		        		new NameValuePair
			                                                                 		        			{
			                                                                 		        				Name = "Код",
			                                                                 		        				Value = region.Id.ToString()
			                                                                 		        			},
																								new NameValuePair
			                                                                 		        			{
			                                                                 		        				Name = "STORE_ID_Default",
			                                                                 		        				Value = region.DefaultStoreId.ToString()
			                                                                 		        			}
			                                                                 		        	}
			                                                                 	}).ToList();
			// Declares the region properties: string values for name, code, id and default store,
			// and Boolean values for the flags.
			var regionReference = new Reference
			                      	{
			                      		Id = "Regions",
			                      		Name = "Регионы",
			                      		Props = new List<ReferenceProperty>
			                      		        	{
			                      		        		new ReferenceProperty
			                      		        			{
			                      		        				// Id is the key the element values use, while Name
			                      		        				// is the label shown on the site side.
			                      		        				Id = "Наименование",
			                      		        				Name = "Название",
			                      		        				ValueType = "Строка"
			                      		        			},
			                      		        		new ReferenceProperty
			                      		        			{
			                      		        				Id = "CODE",
			                      		        				Name = "Символьный код",
			                      		        				ValueType = "Строка"
			                      		        			},
                                                            new ReferenceProperty
			                      		        			{
			                      		        				Id = "ORDER_PRESCRIPT",
			                      		        				Name = "Доступен заказ по рецепту",
			                      		        				ValueType = "Булево"
			                      		        			},
                                                            new ReferenceProperty
			                      		        			{
			                      		        				Id = "IS_STOCK",
			                      		        				Name = "Является складом",
			                      		        				ValueType = "Булево"
			                      		        			},
                                                            new ReferenceProperty
			                      		        			{
			                      		        				Id = "IS_DELIVERS_ORDER",
			                      		        				Name = "Доступно уточнение заказа с оператором",
			                      		        				ValueType = "Булево"
			                      		        			},
                                                            new ReferenceProperty
			                      		        			{
			                      		        				Id = "IS_INTERVAL",
			                      		        				Name = "Доступен выбор интервалов",
			                      		        				ValueType = "Булево"
			                      		        			},
                                                            new ReferenceProperty
			                      		        			{
			                      		        				Id = "IS_PICKUP_ORDERS",
			                      		        				Name = "Доступен выбор точки самовывоза",
			                      		        				ValueType = "Булево"
			                      		        			},
                                                            new ReferenceProperty
			                      		        			{
			                      		        				Id = "IS_CARD_PAY_ORDER",
			                      		        				Name = "Доступна оплата картой",
			                      		        				ValueType = "Булево"
			                      		        			},
                                                            new ReferenceProperty
			                      		        			{
			                      		        				Id = "IS_CASH_PAY_ORDER",
			                      		        				Name = "Доступна оплата наличными",
			                      		        				ValueType = "Булево"
			                      		        			},
			                      		        		new ReferenceProperty
			                      		        			{
			                      		        				Id = "Код",
			                      		        				Name = "Код",
			                      		        				ValueType = "Строка"
			                      		        			},
																new ReferenceProperty
			                      		        			{
			                      		        				Id = "STORE_ID_Default",
			                      		        				Name = "Пункт выдачи по умолчанию",
			                      		        				ValueType = "Строка"
			                      		        			}
			                      		        	},
			                      		Elements = regionElements
			                      	};

			// Store flags come from each store record, unlike the fixed region flags.
			List<StoreReference> stores = _referencesDataManager.GetStores(referencesTimestamp);
			List<ReferenceElement> storesElements = stores.Select(store => new ReferenceElement
			                                                {
			                                                	Id = store.Id,
			                                                	VersionNumber = store.VersionNumber,
			                                                	Props = new List<NameValuePair>
			                                                	        	{
			                                                	        		new NameValuePair
			                                                	        			{
			                                                	        				// Code carries the store Id and ИдРегиона carries
			                                                	        				// IdRegion, both as strings.
			                                                	        				Name = "Код",
			                                                	        				Value = store.Id.ToString()
			                                                	        			},
			                                                	        		new NameValuePair
			                                                	        			{
			                                                	        				Name = "Наименование",
			                                                	        				Value = store.Name
			                                                	        			},
			                                                	        		new NameValuePair
			                                                	        			{
			                                                	        				Name = "ИдРегиона",
			                                                	        				Value = store.IdRegion.ToString()
			                                                	        			},
			                                                	        		new NameValuePair
			                                                	        			{
			                                                	        				Name = "Адрес",
			                                                	        				Value = store.Address
			                                                	        			},
			                                                	        		new NameValuePair
			                                                	        			{
			                                                	        				Name = "Телефон",
			                                                	        				Value = store.Phone
			                                                	        			},
			                                                	        		new NameValuePair
			                                                	        			{
			                                                	        				Name = "IS_PICKUP",
			                                                	        				BoolValue = store.IsPickup
			                                                	        			},
			                                                	        		new NameValuePair
			                                                	        			{
			                                                	        				Name = "VISIBILITY_ON_SITE",
			                                                	        				BoolValue = store.VisibilityOnSite
			                                                	        			},
			                                                	        		new NameValuePair
			                                                	        			{
			                                                	        				Name = "IS_ACTIVE",
			                                                	        				BoolValue = store.IsActive
			                                                	        			}
			                                                	        	}
			                                                }).ToList();
			// Declares the eight store properties in the same order as the element values above.
			var storeReference =  new Reference
			                      	{
			                      		Id = "Stores",
			                      		Name = "Склады",
			                      		Props = new List<ReferenceProperty>
			                      		        	{
			                      		        		new ReferenceProperty
			                      		        			{
			                      		        				Id = "Код",
			                      		        				Name = "Код",
			                      		        				ValueType = "Строка"
			                      		        			},
			                      		        		new ReferenceProperty
			                      		        			{
			                      		        				Id = "Наименование",
			                      		        				Name = "Наименование",
			                      		        				ValueType = "Строка"
			                      		        			},
			                      		        		new ReferenceProperty
			                      		        			{
			                      		        				Id = "ИдРегиона",
			                      		        				Name = "ИдРегиона",
			                      		        				ValueType = "Строка"
			                      		        			},
			                      		        		new ReferenceProperty
			                      		        			{
			                      		        				Id = "Адрес",
			                      		        				Name = "Адрес",
			                      		        				ValueType = "Строка"
			                      		        			},
			                      		        		new ReferenceProperty
			                      		        			{
			                      		        				Id = "Телефон",
			                      		        				Name = "Телефон",
			                      		        				ValueType = "Строка"
			                      		        			},
			                      		        		new ReferenceProperty
			                      		        			{
			                      		        				Id = "IS_PICKUP",
			                      		        				Name = "Пункт самовывоза",
			                      		        				ValueType = "Булево"
			                      		        			},
			                      		        		new ReferenceProperty
			                      		        			{
			                      		        				Id = "VISIBILITY_ON_SITE",
			                      		        				Name = "Видимость на сайте",
			                      		        				ValueType = "Булево"
			                      		        			},
			                      		        		new ReferenceProperty
			                      		        			{
			                      		        				Id = "IS_ACTIVE",
			                      		        				Name = "Активность",
			                      		        				ValueType = "Булево"
			                      		        			}
			                      		        	},
			                      		Elements = storesElements
			                      	};

			// Способы доставки
			List<DeliveryReference> deliveryReferences = _referencesDataManager.GetDelivery(referencesTimestamp);
			// Delivery elements take IdService as their Id, and all share referencesTimestamp as
			// their version number, e.g. timestamp 1500 gives version "1500" for every method.
			List<ReferenceElement> deliveryElements = deliveryReferences.Select(delivery => new ReferenceElement
				{
					Id = delivery.IdService,
					VersionNumber = referencesTimestamp.ToString(),
					Props = new List<NameValuePair>
						{
							new NameValuePair
								{
									Name = "Код",
									Value = delivery.IdService.ToString()
								},
							new NameValuePair
								{
									Name = "Наименование",
									Value = delivery.Name
								},
							new NameValuePair
								{
									Name = "ИдРегиона",
									Value = delivery.IdEshopRegionsGlobal.ToString()
								},
							new NameValuePair
								{
									Name = "Стоимость",
									Value = delivery.PriceSal
								}
						}
				}).ToList();
			// Declares the four delivery properties; the price is declared as a string and its
			// value is copied from PriceSal as it is.
			var deliveryReference = new Reference
				{
					Id = "Delivery",
					Name = "Доставка",
					Props =
						new List<ReferenceProperty>
							{
								new ReferenceProperty
									{
										Id = "Код",
										Name = "Код",
										ValueType = "Строка"
									},
								new ReferenceProperty
									{
										Id = "Наименование",
										Name = "Наименование",
										ValueType = "Строка"
									},
								new ReferenceProperty
									{
										Id = "ИдРегиона",
										Name = "ИдРегиона",
										ValueType = "Строка"
									},
								new ReferenceProperty
									{
										Id = "Стоимость",
										Name = "Стоимость",
										ValueType = "Строка"
									}
							},
					Elements = deliveryElements
				};

			// Changes-only is set when the timestamp is non-zero; the three references always
			// appear together in one document.
			return new ReferencesRoot
				{
					SchemaVersion = _bitrixConfiguration.RootSchemaVersion,
					FormationDate = _bitrixConfiguration.FormationDate,
					ReferenceBlock = new References
						{
							IsOnlyChanges = referencesTimestamp != 0,
							ReferenceList = new List<Reference> {regionReference, storeReference, deliveryReference}
						}
				};
		}
		#endregion

		#region Методы построения контрагентов

		/// <summary>
		/// Lazy iterator over contractors that fills seller role, bank account, registration
		/// address, contacts and representatives, yielding packs of MaxQuantityPerPack. A final
		/// packet is always yielded after the loop.
		/// </summary>
		protected IEnumerable<ContractorsRoot> GetContractors(long catalogsTimestamp)
		{
			var contractorList = new List<Contractor>();

			// Counts items in the current pack and is reset with the list after each yield.
			int i = 0;

			foreach (Models.Contractors.Contractor contractor in _catalogsDataManager.GetContractors(catalogsTimestamp))
			{
				// Every contractor sent here is given the seller role, overwriting any existing
				// value.
				contractor.Role = "Продавец";

				contractor.AccountList = new List<Account>
				                         	{
				                         		new Account
				                         			{
				                         				// One account per contractor, built from the
				                         				// contractor's own account and bank fields.
				                         				Number = contractor.AccountNumber,
				                         				BankBlock = new Bank
				                         				            	{
				                         				            		CorrespondentAccount = contractor.CorrespondentAccount,
				                         				            		Name = contractor.BankName,
				                         				            		BIK = contractor.BIK
				                         				            	}
				                         			}
				                         	};

				// The registration address shows UrAddress and carries the region id as a "Регион"
				// field.
				contractor.RegistrationAddress = new Address
				                                 	{
				                                 		View = contractor.UrAddress,
				                                 		AddressField = new TypeValuePair
				                                 		               	{
				                                 		               		Type = "Регион",
				                                 		               		Value = contractor.RegionId.ToString()
				                                 		               	}
				                                 	};

				// Two contacts are always attached, email and work phone, whether or not they are
				// filled.
				contractor.ContactList = new List<Contact>
				                         	{
				                         		new Contact
				                         			{
				                         				Type = "Электронная почта",
				                         				Value = contractor.Email
				                         			},
				                         		new Contact
				                         			{
				                         				Type = "Телефон рабочий",
				                         				Value = contractor.Phone
				                         			}
				                         	};

				// Two representatives are always attached, director and chief accountant, by full
				// name only.
				contractor.RepresentativeList = new List<Representative>
				                                	{
				                                		new Representative
				                                			{
				                                				Post = "Директор",
				                                				FullName = contractor.DirectorFullName
				                                			},
				                                		new Representative
				                                			{
				                                				Post = "ГлБухгалтер",
				                                				FullName = contractor.ChiefAccountantFullName
				                                			}
				                                	};

				contractorList.Add(contractor);

				i++;

				// Example: with a pack size of 3 and 7 contractors, packs of 3 and 3 are yielded
				// in the loop and 1 after it.
				if (i < _bitrixConfiguration.MaxQuantityPerPack) continue;

				// The yielded root holds this same list, which is cleared when the iterator
				// resumes, so each packet has to be serialized before the next is requested.
				yield return CreateСontractorsRoot(catalogsTimestamp != 0, contractorList);

				contractorList.Clear();

				// Resetting the counter keeps it equal to the list's count.
				i = 0;
			}

			// Yielded unconditionally, so zero contractors still produce one empty packet, and a
			// count that is an exact multiple of the pack size ends with an extra empty packet.
			yield return CreateСontractorsRoot(catalogsTimestamp != 0, contractorList);
		}

		/// <summary>
		/// Unlike the other packets, changes-only here follows the timestamp for every pack.
		/// </summary>
		private ContractorsRoot CreateСontractorsRoot(bool isOnlyChanges, List<Contractor> contractorList)
		{
			return new ContractorsRoot
			       	{
			       		SchemaVersion = _bitrixConfiguration.RootSchemaVersion,
			       		FormationDate = _bitrixConfiguration.FormationDate,
			       		Contractors = new Contractors
			       		              	{
			       		              		IsOnlyChanges = isOnlyChanges,
			       		              		ContractorList = contractorList
			       		              	}
			       	};
		}
		#endregion // Методы построения контрагентов

		#region Методы построения пакета предложений

		/// <summary>
		/// Lazy iterator that first yields a header declaring the city property and the offers
		/// package, then the offers in packs of MaxQuantityPerPack. Every offer gets a city and a
		/// best-before property before it is packed.
		/// </summary>
		protected IEnumerable<OffersPackageHeader> GetOffers(long catalogsTimestamp, Func<long, IEnumerable<OfferToOffersPackage>> getOffers)
		{
			// The classifier is always marked changes only, while the package follows the
			// timestamp; this first packet carries no offers.
			yield return new OffersPackageHeader
				{
					SchemaVersion = _bitrixConfiguration.RootSchemaVersion,
					FormationDate = _bitrixConfiguration.FormationDate,
					ClassifierBlock = new OfferClassifier
						{
							IsOnlyChanges = true,
							ClassifierId = _bitrixConfiguration.ClassifierId,
							Name = _bitrixConfiguration.CatalogName,
							PropertyList = new List<ClassifierProperty>
								{
									new ClassifierProperty
										{
											// BitrixSettings is a PHP-serialized array naming the
											// TABLE_NAME as b_regions; each s:N prefix is the byte
											// length of the string after it, so editing either
											// string requires updating its prefix.
											Id = _bitrixConfiguration.CityId,
											VersionNumber = "1",
											DeletionFlag = false,
											Name = "Город",
											BitrixCode = "CITY",
											IsMultiple = false,
											ValueType = "Справочник",
											IsExternal = true,
											BitrixSettings = "a:1:{s:10:\"TABLE_NAME\";s:9:\"b_regions\";}"
										}
								}
						},
					Package = new OffersPackage
						{
							IsOnlyChanges = catalogsTimestamp != 0,
							Id = _bitrixConfiguration.OffersPackageId,
							Name = _bitrixConfiguration.OffersPackageName,
							CatalogId = _bitrixConfiguration.CatalogId,
							ClassifierId = _bitrixConfiguration.ClassifierId
						}
				};

			// Shared buffer for the current pack, reused after each yield.
			var offerToOffersPackageList = new List<OfferToOffersPackage>();

			foreach (OfferToOffersPackage offer in getOffers(catalogsTimestamp))
			{
				// The city property uses the configured CityId as its key, matching the property
				// declared in the header, with the offer's region id as the value.
				offer.Properties = new List<IdValuePair>
					{
						new IdValuePair
							{
								Id = _bitrixConfiguration.CityId,
								Value = offer.ID_ESHOP_REGIONS_GLOBAL.ToString()
							}
					};
				// Best-before is appended under a fixed Russian id with the offer's value as it
				// is.
				offer.Properties.Add(new IdValuePair
					{
						Id = "Срок годности",
						Value = offer.BEST_BEFORE
					});

				offerToOffersPackageList.Add(offer);

				// Packs are emitted when the buffer reaches MaxQuantityPerPack; each pack is
				// marked changes only.
				if (offerToOffersPackageList.Count < _bitrixConfiguration.MaxQuantityPerPack) continue;

				yield return CreateOffersPackageHeader(true, offerToOffersPackageList);

				offerToOffersPackageList.Clear();
			}

			// The remainder check avoids an empty trailing packet.
			if (offerToOffersPackageList.Count > 0)
				yield return CreateOffersPackageHeader(true, offerToOffersPackageList);
		}

		/// <summary>
		/// Wraps a pack of offers with package ids from configuration and no classifier block.
		/// </summary>
		private OffersPackageHeader CreateOffersPackageHeader(bool isOnlyChanges, List<OfferToOffersPackage> offerToOffersPackageList)
		{
			return new OffersPackageHeader
				{
					SchemaVersion = _bitrixConfiguration.RootSchemaVersion,
					FormationDate = _bitrixConfiguration.FormationDate,
					Package = new OffersPackage
						{
							IsOnlyChanges = isOnlyChanges,
							Id = _bitrixConfiguration.OffersPackageId,
							Name = _bitrixConfiguration.OffersPackageName,
							CatalogId = _bitrixConfiguration.CatalogId,
							ClassifierId = _bitrixConfiguration.ClassifierId,
							Offers = offerToOffersPackageList
						}
				};

		}

		#endregion // Методы построения пакета предложений

		#region Метод построения предложений цен

		/// <summary>
		/// Lazy iterator stamping each price offer with the configured price type, discount price
		/// type and currency, then packing by MaxQuantityPerPack. A final packet is always yielded.
		/// </summary>
		protected IEnumerable<Header<Prices>> GetPrices(long catalogsTimestamp, Func<long, IEnumerable<OfferToPrices>> getPrices)
		{
			var offerToPricesList = new List<OfferToPrices>();

			foreach (OfferToPrices offerToPrices in getPrices(catalogsTimestamp))
			{
				// PriceTypeId must match the price type declared in MakeDictionaries for prices to
				// attach to it.
				offerToPrices.IdPriceType = _bitrixConfiguration.PriceTypeId;
				offerToPrices.IdPriceTypeDiscount = _bitrixConfiguration.PriceTypeDiscountId;
				offerToPrices.CURRENCY = _bitrixConfiguration.DefaultCurrency;

				offerToPricesList.Add(offerToPrices);

				// Every pack, including the first, is flagged changes only.
				if (offerToPricesList.Count < _bitrixConfiguration.MaxQuantityPerPack) continue;

				yield return CreatePrices(true, offerToPricesList);

				offerToPricesList.Clear();
			}

			// Unconditional: no prices still produce one empty packet, and an exact multiple of
			// the pack size ends with an empty one.
			yield return CreatePrices(true, offerToPricesList);
		}

		/// <summary>
		/// Prices packets reuse the offers package id and name from configuration.
		/// </summary>
		private Header<Prices> CreatePrices(bool isOnlyChanges, List<OfferToPrices> offerToPricesList)
		{
			return new Header<Prices>
				{
					SchemaVersion = _bitrixConfiguration.RootSchemaVersion,
					FormationDate = _bitrixConfiguration.FormationDate,
					Package = new Prices
						{
							IsOnlyChanges = isOnlyChanges,
							Id = _bitrixConfiguration.OffersPackageId,
							Name = _bitrixConfiguration.OffersPackageName,
							CatalogId = _bitrixConfiguration.CatalogId,
							ClassifierId = _bitrixConfiguration.ClassifierId,
							Offers = offerToPricesList
						}
				};
		}

		#endregion // Метод построения предложений цен

		#region Метод построения складских остатков

		/// <summary>
		/// Lazy iterator that packs stock records as they come, without changing them, by
		/// MaxQuantityPerPack.
		/// </summary>
		protected IEnumerable<Header<Remains>> GetRemains(long catalogsTimestamp, Func<long, IEnumerable<OfferToRemains>> getRemains)
		{
			List<OfferToRemains> offerToRemainsList = new List<OfferToRemains>();

			foreach (OfferToRemains offerToRemains in getRemains(catalogsTimestamp))
			{
				offerToRemainsList.Add(offerToRemains);

				if (offerToRemainsList.Count < _bitrixConfiguration.MaxQuantityPerPack) continue;

				yield return CreateRemains(true, offerToRemainsList);

				offerToRemainsList.Clear();
			}

			// Unconditional like GetPrices, so an empty source yields one empty remains packet.
			yield return CreateRemains(true, offerToRemainsList);
		}

		/// <summary>
		/// Remains packets also carry the offers package id and name.
		/// </summary>
		private Header<Remains> CreateRemains(bool isOnlyChanges, List<OfferToRemains> offerToRemainsList)
		{
			return new Header<Remains>
				{
					SchemaVersion = _bitrixConfiguration.RootSchemaVersion,
					FormationDate = _bitrixConfiguration.FormationDate,
					Package = new Remains
						{
							IsOnlyChanges = isOnlyChanges,
							Id = _bitrixConfiguration.OffersPackageId,
							Name = _bitrixConfiguration.OffersPackageName,
							CatalogId = _bitrixConfiguration.CatalogId,
							ClassifierId = _bitrixConfiguration.ClassifierId,
							Offers = offerToRemainsList
						}
				};
		}

		#endregion // Метод построения складских остатков

		#region Реализация IBitrixExporter
		/// <summary>
		/// Returns a lazy sequence: no data is read until enumeration, and each packet is
		/// serialized as it is reached, before the iterator resumes and clears its buffer.
		/// </summary>
		public IEnumerable<string> ExportDictionaries(long catalogsTimestamp)
		{
			return GetDictionaries(
				catalogsTimestamp,
				_catalogsDataManager.GetGoods,
				_catalogsDataManager.GetGoodsGroups,
				_catalogsDataManager.GetGoodsToGroups,
				_catalogsDataManager.GetUnits)
				.Select(dictonaries => dictonaries.Serialize(_xmlSettings));
		}

		/// <summary>
		/// Lazy; the first string is the header with the city property declaration, followed by
		/// offer packs.
		/// </summary>
		public IEnumerable<string> ExportOffersPackage(long catalogsTimestamp)
		{
			return GetOffers(catalogsTimestamp, _catalogsDataManager.GetOffersToOffersPackage)
				.Select(offers => offers.Serialize(_xmlSettings));
		}

		/// <summary>
		/// Lazy; one XML string per price pack.
		/// </summary>
		public IEnumerable<string> ExportPrices(long catalogsTimestamp)
		{
			return GetPrices(catalogsTimestamp, _catalogsDataManager.GetOffersToPrices)
				.Select(prices => prices.Serialize(_xmlSettings));
		}

		/// <summary>
		/// Lazy; one XML string per stock pack.
		/// </summary>
		public IEnumerable<string> ExportRemains(long catalogsTimestamp)
		{
			return GetRemains(catalogsTimestamp, _catalogsDataManager.GetOffersToRemains)
				.Select(remains => remains.Serialize(_xmlSettings));
		}

		/// <summary>
		/// Unlike the catalog exports, this runs at once and returns a single string.
		/// </summary>
		public string ExportOrders(long ordersTimestamp)
		{
			OrdersRoot source = GetOrders(ordersTimestamp);

			// Null means there were no orders for the timestamp.
			return source != null ? source.Serialize(_xmlSettings) : null;
		}

		/// <summary>
		/// Runs at once and always returns a document, even when all three reference lists are
		/// empty.
		/// </summary>
		public string ExportReferences(long referencesTimestamp)
		{
			var source = GetReferences(referencesTimestamp);

			return source.Serialize(_xmlSettings);
		}

		/// <summary>
		/// Lazy; one XML string per contractor pack, including any trailing empty pack.
		/// </summary>
		public IEnumerable<string> ExportContractors(long catalogsTimestamp)
		{
			return GetContractors(catalogsTimestamp).Select(contractors => contractors.Serialize(_xmlSettings));
		}

		/// <summary>
		/// Only forwards to DeleteSendedEshopGoods on the catalogs data manager; no export state is
		/// touched here.
		/// </summary>
		public void UpdateEshopGoods()
		{
			_catalogsDataManager.DeleteSendedEshopGoods();
		}

		#endregion // Реализация IBitrixExporter

	}
}

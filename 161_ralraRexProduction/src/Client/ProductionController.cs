/*
 * Drives the production document on the client: loading, copying, saving, deleting, restoring,
 * posting and unposting it. It recalculates item prices and keeps stock reservations of the item
 * lots in step with the edits. Load attaches validation and change handlers to an editable
 * document. The validators add error objects into ValidationArgs per field at Low level and per
 * row at Medium level. Reservation goes through a nested DocumentReserve subclass wrapped by a
 * feature registered with the base controller, and state changes from the grid run inside
 * LockableObjectOperation before the grid is refreshed. Prices come from configured formulas in
 * Calculator and are then rounded by a calculator that ProductionCalculatorFactory picks for the
 * destination store.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ralraRex.Contracts.Client.GosContract.BusinessObject;
using ralraRex.Contracts.Client.GosContract.Client;
using ralraRex.Client.Core.Constants;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.CommonEx.DocumentReserve;
using ralraRex.Dictionary.Client.Goods.Validation;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.Pricing.Compilation;
using ralraRex.Production.BusinessObjects;
using ralraRex.Production.CacheManager;
using ralraRex.Production.Client.Validation;
using ralraRex.Production.Server;
using ralraRex.SupplierDataCheck.SupplierDataCheck;

namespace ralraRex.Production.Client
{
	/// <summary>
	/// Контроллер документа "Производство"
	/// </summary>
	class ProductionController : BaseObjectController
	{
		private readonly PRODUCTION_BL _bl;
		/// <summary>
		/// Built once in the constructor from the formula option, so every recalculation by this
		/// controller instance uses the same formulas.
		/// </summary>
		private readonly Calculator _calculator;
		private readonly ProductionCalculatorFactory _calculatorFactory;
		/// <summary>
		/// Fetched once in the constructor. Its ACTION value steers the GOS_CONTRACT checks: "NONE"
		/// turns them off, "LOCK" makes them errors, and any other value gives warnings. A null
		/// record also gives warnings, because its value is null, which is not "NONE".
		/// </summary>
		private readonly SUPPLIER_DATA_CHECK _productionGoodsCheckGkSpecification;
		/// <summary>
		/// _reserve and _reserver hold the same DocumentReserveProduction. The feature is used for
		/// per-item and per-lot reservation, and the reserver directly for whole-document actualize
		/// and clear.
		/// </summary>
		private readonly DocumentReserveFeatureProduction _reserve;
		private readonly DocumentReserveProduction _reserver;
		/// <summary>
		/// Stays null until IsManualEntryOfProductSeries is first read, then holds the cached
		/// option value.
		/// </summary>
		private bool? _isManualEntryOfProductSeries;

		#region .ctor

		public ProductionController(IGridController gridController) : base(gridController)
		{
			_bl = new PRODUCTION_BL();
			//Добавляем возможность контролировать пересечение дат
			AddFeature(new ProductionStoreReminderFeature(1));
			// Mode 1 watches the ID_STORE node and mode 2 the ID_STORE_TO node, so both the source
			// and the destination store are checked.
			AddFeature(new ProductionStoreReminderFeature(2));
			//Добавляем возможность контролировать оптимистичную блокировку
			AddFeature(new OptimisticLockDocumentFeature());
			//Контроль резервирования документа
			_reserver = new DocumentReserveProduction(this);
			// The reserver gets this controller so it can reload the last saved document through
			// Load when reverting or clearing. It is created before the feature, which wraps it.
			_reserve = new DocumentReserveFeatureProduction(_reserver);
			AddFeature(_reserve);

			_calculatorFactory = new ProductionCalculatorFactory();
			// The formula XML is read from the system option only here, so a later change to the
			// option is not seen by an existing controller.
			ProductionItemFormulaCollection formulaCollection =
					ProductionItemFormulaCollection.FromXml(SysOption.GetValue("PRODUCTION_ITEM_CALC_FORMULA"));
			_calculator = new Calculator(formulaCollection);

			// ValidateItem and ValidateItems both read this cached record instead of querying
			// again.
			_productionGoodsCheckGkSpecification = GetProductionGoodsCheckGkSpecification();
		}

		#endregion

		#region Свойства

		public bool IsManualEntryOfProductSeries
		{
			get
			{
				// The option is read and converted once per controller instance, and later reads
				// return the cached bool.
				if (_isManualEntryOfProductSeries == null)
				{
					_isManualEntryOfProductSeries = Utils.GetBool(SysOption.GetValue("ENABLE_MANUAL_ENTRY_OF_PRODUCT_SERIES_IN_PRODUCTION_MODULE"));
				}
				return _isManualEntryOfProductSeries.Value;
			}
		}
		/// <summary>
		/// Форма для редактирования
		/// </summary>
		public override BaseForm EditForm
		{
			get { return new ProductionForm(); }
		}

		/// <summary>
		/// Обработка навигации
		/// </summary>
		public override bool CanNavigate
		{
			get { return true; }
		}

		/// <summary>
		/// Документ с поддержкой блокировки
		/// </summary>
		public override bool Lockable
		{
			get { return true; }
		}

		/// <summary>
		/// Код ресурса для блокировки документа
		/// </summary>
		public override string LockResourceCode
		{
			get { return "PRODUCTION"; }
		}

		#endregion

		#region Создание / сохранение

		/// <summary>
		/// Only a document in state "SAVE" counts as modifiable. Load uses this to decide whether
		/// to attach its handlers, so a document in any other state comes back without validation
		/// or cost-change hooks.
		/// </summary>
		public override bool CanModifyObject(IBusinessObject editObject)
		{
			PRODUCTION obj = (PRODUCTION)editObject;

			return obj.DocumentState == "SAVE";
		}

		/// <summary>
		/// Загрузка документа
		/// </summary>
		/// <param name="dataRowItem"> </param>
		/// <param name="editMode"> </param>
		public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
		{
			// In Add mode, or when there is no row, the id is Guid.Empty and _bl.Load is asked for
			// that id. In Edit or Copy mode an empty id is rejected by the check below.
			Guid id = dataRowItem == null || editMode == EEditMode.Add ? Guid.Empty : dataRowItem.Guid;

			if (id == Guid.Empty && editMode != EEditMode.Add)
			{
				throw new ArgumentException("dataRowItem");
			}

			// The second argument is true only in Copy mode.
			PRODUCTION obj = _bl.Load(id, editMode == EEditMode.Copy);

			if (obj == null)
			{
				return null;
			}

			// A copied document gets every item run through CalculateItem, which can re-pick lots,
			// reset reservations and recompute prices. The document totals are recomputed once,
			// after all items are done.
			if (editMode == EEditMode.Copy)
			{
				foreach (PRODUCTION_ITEM item in obj.Items)
				{
					CalculateItem(obj, item, new CalculateItemArgs(true, true, false));
				}

				obj.CalculateSummary();
			}

			if (CanModifyObject(obj))
			{
				// Series are generated automatically unless the manual-entry option is on.
				obj.IsGeneratedProductSeries = !IsManualEntryOfProductSeries;

				// An empty GOS_CONTRACT is the default, so the ValidateItem handler always gets a
				// contract object even when the document has no IdGosContract.
				GOS_CONTRACT gosContract = new GOS_CONTRACT();
				Guid idGosContract = obj.IdGosContract;
				if (idGosContract != Guid.Empty)
				{
					// The list collects the goods ids of the items. The two loads below are made
					// for their side effect of filling the GOS_CONTRACT quantity and sum caches;
					// their return values are not used here.
					List<Guid> listOfIdProductionItems = new List<Guid>();
					foreach (PRODUCTION_ITEM item in obj.Items)
					{
						listOfIdProductionItems.Add(item.IdGoodsGlobal);
					}

					LoadProductionItemsProcItemsQuantityOfGosContract(listOfIdProductionItems, obj.IdGosContract);
					LoadProductionItemsProcItemsSumOfGosContract(obj.IdGosContract);
					gosContract = new GosContractController().Load(obj.IdGosContract);
				}


				// These closures capture the document and the contract as they were loaded here,
				// and they route the document's validation events into the controller's
				// validators.
				obj.ValidateItem = (sender, e) =>
				{
					ValidateItem(sender, obj, gosContract, e);
				};
				obj.ValidateCalculationCard = (sender, e) => ValidateCalculationCard(sender, obj, e, true);
				obj.ValidateLot = (sender, e) => ValidateLot(sender, obj, e);
				// Any cost change on an item resets that item's OriginalCost to 0.
				obj.CostChanged = (sender, e) => ((PRODUCTION_ITEM)sender).OriginalCost = 0;
			}

			return obj;
		}

		/// <summary>
		/// Подобрать партии в производстве и рассчитать цену в документе производства
		/// </summary>
		/// <param name="production"> </param>
		/// <param name="item"> </param>
		/// <param name="args"> </param>
		public void CalculateItem(PRODUCTION production, PRODUCTION_ITEM item, CalculateItemArgs args)
		{
			// With Concur set, the old reservation is removed while the old lots are still on the
			// item, because the feature's DelReserve passes the item's current reserve entries.
			// Then the lots are cleared, the recipe lines are reloaded unless the recipe is
			// individual, new lots are picked from the store for the document date, and the new
			// lots are reserved.
			if (args.Concur)
			{
				DelReserve(item);

				item.Lots.Clear();

				if (!item.IsIndividualRecipe)
				{
					PRODUCTION_ITEM loadedItem = LoadItem(item.IdProductionItemGlobal, item.IdGoodsGlobal, production.IdStore);

					item.Items.Clear();

					item.Items.AddRange(loadedItem.Items);
				}

				List<PRODUCTION_ITEM_LOT> lots = ConcurLots(production.IdStore, production.Date, item);

				item.Lots.AddRange(lots);

				UpdReserve(item);
			}

			// This branch computes the sale price. It runs when HasPrice is false, or when
			// HasAdprice is set. With HasPrice true and HasAdprice false, only the markup block
			// further down runs, against the existing price.
			if (args.HasAdprice || !args.HasPrice)
			{
				decimal aPrice;
				// CalculatePrice returns false when the quantity is zero or the formula fails, and
				// in that case price, markup and tariff all stay as they were.
				if (_calculator.CalculatePrice(item, out aPrice))
				{
					IProductionItemCalculator calculator = _calculatorFactory.Get(production);

					// The raw formula price is rounded by the calculator for the destination
					// store: two decimals when that store is 0, otherwise the store's pricing
					// model.
					aPrice = calculator.RoundRetailPrice(new ProductionPricingItem(item, aPrice));

					item.PriceSal = aPrice;

					decimal aAdprice;
					if (_calculator.CalculateAdprice(item, out aAdprice))
					{
						// A positive markup is stored as is. A zero or negative result stores 0
						// and then recomputes the tariff instead.
						if (aAdprice > 0)
						{
							item.AdpriceSal = aAdprice;
						}
						else
						{
							item.AdpriceSal = 0;

							decimal aTariff;
							if (_calculator.CalculateTariff(item, out aTariff))
							{
								item.Tariff = aTariff;
							}
						}
					}
				}
			}

			// This pass reads PriceSal as it stands now. When both flags are set, that is the
			// price just written above, so the markup and tariff are computed twice, the second
			// time on the rounded price.
			if (args.HasPrice)
			{
				decimal aAdprice;
				if (_calculator.CalculateAdprice(item, out aAdprice))
				{
					if (aAdprice > 0)
					{
						item.AdpriceSal = aAdprice;
					}
					else
					{
						item.AdpriceSal = 0;

						decimal aTariff;
						if (_calculator.CalculateTariff(item, out aTariff))
						{
							item.Tariff = aTariff;
						}
					}
				}
			}

			// Series are regenerated on every call, whichever branches ran.
			production.GenerateSeries(item);
		}

		/// <summary>
		/// Снятие резервирования по элементу документа
		/// </summary>
		/// <param name="item"> </param>
		public void DelReserve(PRODUCTION_ITEM item)
		{
			_reserve.DelReserve(item);
		}

		/// <summary>
		/// Обновление резервирования по элементу документа
		/// </summary>
		/// <param name="item"> </param>
		public void UpdReserve(PRODUCTION_ITEM item)
		{
			_reserve.UpdReserve(item);
		}

		/// <summary>
		/// Per-lot variant: it releases only this lot's reservation under the item's global id.
		/// </summary>
		public void DelReserve(PRODUCTION_ITEM item, PRODUCTION_ITEM_LOT lot)
		{
			_reserve.DelReserve(item, lot);
		}

		/// <summary>
		/// Per-lot variant: the feature writes the quantity returned by the reserver into
		/// lot.QuantityRem.
		/// </summary>
		public void UpdReserve(PRODUCTION_ITEM item, PRODUCTION_ITEM_LOT lot)
		{
			_reserve.UpdReserve(item, lot);
		}

		/// <summary>
		/// Сохранение документа
		/// </summary>
		/// <param name="item"> </param>
		public override void Save(IBusinessObject item)
		{
			PRODUCTION obj = (PRODUCTION) item;

			_bl.Save(obj);
		}

		/// <summary>
		/// Информация по элементу документа производства
		/// </summary>
		/// <param name="idProductionItemGlobal"></param>
		/// <param name="idGoodsGlobal"> </param>
		/// <param name="idStore"> </param>
		/// <returns></returns>
		public PRODUCTION_ITEM LoadItem(Guid idProductionItemGlobal, Guid idGoodsGlobal, long idStore)
		{
			// The business layer takes the store before the goods id, which is the reverse of this
			// method's parameter order.
			return _bl.LoadItem(idProductionItemGlobal, idStore, idGoodsGlobal);
		}

		/// <summary>
		/// Список подобранных партий элемента производства
		/// </summary>
		/// <param name="idStore"> </param>
		/// <param name="date"> </param>
		/// <param name="item"></param>
		/// <returns></returns>
		public List<PRODUCTION_ITEM_LOT> ConcurLots(long idStore, DateTime date, PRODUCTION_ITEM item)
		{
			// The item's current quantity, scaling ratio, recipe flag and recipe lines are passed
			// in. CalculateItem refreshes the recipe lines before calling this, so non-individual
			// recipes are picked against the reloaded composition.
			return _bl.ConcurLots(idStore,
					date,
					item.IdProductionItemGlobal,
					item.IdGoodsGlobal,
					item.IdScalingRatio,
					item.Quantity,
					item.IsIndividualRecipe,
					item.Items);
		}

		/// <summary>
		/// Партия элемента производства
		/// </summary>
		/// <param name="idProductionItemGlobal"> </param>
		/// <param name="calculationCardItemIdGoods"> </param>
		/// <param name="idLotGlobal"></param>
		/// <returns></returns>
		public PRODUCTION_ITEM_LOT LoadLot(Guid idProductionItemGlobal, long calculationCardItemIdGoods, Guid idLotGlobal)
		{
			return _bl.LoadLot(idProductionItemGlobal, calculationCardItemIdGoods, idLotGlobal);
		}

		/// <summary>
		/// Метод загрузки для проверки производимой продукции по ГК
		/// </summary>
		/// <param name="idProductionItemsGlobal"> id производимых товаров </param>
		/// <param name="idGosContractGlobal"> id ГК </param>
		/// <returns></returns>
		public List<ProductionItemProcQuantityOfGosContract> LoadProductionItemsProcItemsQuantityOfGosContract(List<Guid> idProductionItemsGlobal, Guid idGosContractGlobal)
		{
			List<ProductionItemProcQuantityOfGosContract> procedureResult = _bl.LoadProductionItemsProcItemsQuantityOfGosContract(idProductionItemsGlobal, idGosContractGlobal);

			// Besides being returned, the rows are stored in the quantity cache, replacing its
			// list.
			ProductionItemProcQuantityOfGosContractCacheManager.Cacher.SetList(procedureResult);

			return procedureResult;
		}

		/// <summary>
		/// Суммарное значение всех производимых по ГК
		/// </summary>
		/// <param name="idGosContractGlobal"> id ГК документа </param>
		/// <returns></returns>
		public ProductionItemProcSumOfGosContract LoadProductionItemsProcItemsSumOfGosContract(Guid idGosContractGlobal)
		{
			ProductionItemProcSumOfGosContract procedureResult = _bl.LoadProductionItemsProcItemsSumOfGosContract(idGosContractGlobal);

			// Besides being returned, the sum is stored in the sum cache.
			ProductionItemProcSumOfGosContractCacheManager.Cacher.SetValue(procedureResult);

			return procedureResult;
		}

		#endregion

		#region Упрвление состоянием выделенных документов

		/// <summary>
		/// Удаление
		/// </summary>
		/// <param name="item"></param>
		public void Delete(DataRowItem item)
		{
			// Runs the delete and the reservation clearing under the document lock, then refreshes
			// the grid row.
			LockableObjectOperation(DeleteAndClearReserve, item);

			RefreshGrid(item);
		}

		private void DeleteAndClearReserve(DataRowItem item)
		{
			// The document is deleted first, and then its current reservation is cleared by the
			// document's global id.
			_bl.Delete(item);
			_reserver.ClearCurrentReserve(item.Guid);
		}

		/// <summary>
		/// Востановление
		/// </summary>
		/// <param name="item"></param>
		public void Restore(DataRowItem item)
		{
			LockableObjectOperation(RestoreAndActualReserve, item);

			RefreshGrid(item);
		}
		private void RestoreAndActualReserve(DataRowItem item)
		{
			// The document is restored first and then reloaded in Edit mode, so the reservation is
			// rebuilt from the restored data.
			_bl.Restore(item);
			PRODUCTION obj = (PRODUCTION)Load(item, EEditMode.Edit);
			_reserver.ActualCurrentReserve(obj);
		}

		/// <summary>
		/// Проведение
		/// </summary>
		/// <param name="item"></param>
		public void Proc(DataRowItem item)
		{
			LockableObjectOperation(ValidateAndProc, item);

			RefreshGrid(item);
		}

		private void ValidateAndProc(DataRowItem item)
		{
			// The reservation is brought up to date before validation. If validation fails, the
			// method returns early and the reservation stays in place. Only after a successful
			// Proc is it cleared, since posting moves the stock itself.
			PRODUCTION obj = (PRODUCTION)Load(item, EEditMode.Edit);
			GosContractController gosContractController = new GosContractController();
			GOS_CONTRACT gosContract = gosContractController.Load(obj.IdGosContract);
			GosContractDocValidator gosContractDocValidator = new GosContractDocValidator();
			_reserver.ActualCurrentReserve(obj);

			if (!ValidateObject(obj)) return;
			_bl.Proc(item, new Guid?(Guid.Empty));
			_reserver.ClearCurrentReserve(obj.IdProductionGlobal);
		}

		/// <summary>
		/// Отмена проведения
		/// </summary>
		/// <param name="item"></param>
		public void UnProc(DataRowItem item)
		{
			LockableObjectOperation(UnProcAndActualReserve, item);

			RefreshGrid(item);
		}

		private void UnProcAndActualReserve(DataRowItem item)
		{
			// After unposting, the document is reloaded and its lots are reserved again, because
			// they are no longer covered by the posting.
			_bl.UnProc(item);
			PRODUCTION obj = (PRODUCTION)Load(item, EEditMode.Edit);
			_reserver.ActualCurrentReserve(obj);
		}

		#endregion

		#region Валидация документа

		/// <summary>
		/// For each recipe line, one field-scoped check is run per public property and then one
		/// check of the whole line. All results are copied into e. These args are
		/// ProductionItemValidationArgs, so the validators build warnings.
		/// </summary>
		private void OnValidateCalculationCard(PRODUCTION_ITEM pi, PRODUCTION p, ValidationArgs e, bool validateLot)
		{
			foreach (PRODUCTION_CALCULATION_CARD_ITEM cci in pi.Items)
			{
				foreach (PropertyInfo info in cci.GetType().GetProperties())
				{
					ProductionItemValidationArgs args = new ProductionItemValidationArgs(cci, info.Name);

					ValidateCalculationCard(pi, p, args, validateLot);

					foreach (IValidationError error in args.Errors)
					{
						e.AddError(error);
					}
				}

				ProductionItemValidationArgs args2 = new ProductionItemValidationArgs(cci);

				ValidateCalculationCard(pi, p, args2, validateLot);

				foreach (IValidationError error in args2.Errors)
				{
					e.AddError(error);
				}
			}
		}

		/// <summary>
		/// A null cci checks every lot of the item. Otherwise only the lots that
		/// IsLotAppliesToCalculationCardItem matches to that recipe line are checked.
		/// </summary>
		private void OnValidateLot(PRODUCTION_ITEM pi, PRODUCTION p, PRODUCTION_CALCULATION_CARD_ITEM cci,
																ValidationArgs e)
		{
			IEnumerable<PRODUCTION_ITEM_LOT> lots = pi.Lots;

			if (cci != null)
			{
				// Deferred LINQ filter, evaluated when the loop below runs.
				lots = pi.Lots.Where(x => pi.IsLotAppliesToCalculationCardItem(x, cci));
			}

			foreach (PRODUCTION_ITEM_LOT lot in lots)
			{
				foreach (PropertyInfo info in lot.GetType().GetProperties())
				{
					ProductionItemValidationArgs args = new ProductionItemValidationArgs(lot, info.Name);

					ValidateLot(pi, p, args);

					foreach (IValidationError error in args.Errors)
					{
						e.AddError(error);
					}
				}

				ProductionItemValidationArgs args2 = new ProductionItemValidationArgs(lot);

				ValidateLot(pi, p, args2);

				foreach (IValidationError error in args2.Errors)
				{
					e.AddError(error);
				}
			}
		}

		private void ValidateLot(object sender, PRODUCTION p, ValidationArgs e)
		{
			PRODUCTION_ITEM_LOT lot = (PRODUCTION_ITEM_LOT)e.Item;

			PRODUCTION_ITEM pi = (PRODUCTION_ITEM)sender;

			PRODUCTION_CALCULATION_CARD_ITEM cci = pi.GetCalculationCardItem(lot);

			// Only this class creates ProductionItemValidationArgs, in the OnValidate helpers. So
			// buildWarnings is true for those aggregated checks and false when the document raises
			// the event with plain ValidationArgs.
			bool buildWarnings = e is ProductionItemValidationArgs;

			switch (e.Level)
			{
				// At Low level only the Quantity field is checked, for a valid quantity and for
				// weight rules. Other fields add nothing.
				case ValidationLevel.Low:
					if (e.FieldName == "Quantity")
					{
						e.AddError(new InvalidProductionItemLotQuantityValidationError(lot, buildWarnings));
						e.AddError(new InvalidProductionItemLotWeightQuantityValidationError(lot.Quantity, lot.IsWeight, lot, buildWarnings));
					}
					break;
				// Medium level checks the whole lot: its store against the document, its link to a
				// recipe line, its goods and its scaling ratio. Any other level throws.
				case ValidationLevel.Medium:
					e.AddError(new InvalidProductionItemLotStoreValidationError(lot, p, buildWarnings));
					e.AddError(new InvalidProductionItemLotCalculationCardItem(lot, cci, buildWarnings));
					e.AddError(new InvalidProductionItemLotGoodsValidationError(lot, pi, cci, buildWarnings));
					e.AddError(new InvalidProductionItemLotScalingRatioValidationError(lot, cci, buildWarnings));
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Low level reacts to the IdScalingRatio and QuantityLot fields. Medium level checks the
		/// lots of this recipe line only when validateLot is true. The document handler passes
		/// true, and ValidateItem passes false because it checks all lots itself.
		/// </summary>
		private void ValidateCalculationCard(object sender, PRODUCTION p, ValidationArgs e, bool validateLot)
		{
			PRODUCTION_CALCULATION_CARD_ITEM cci = (PRODUCTION_CALCULATION_CARD_ITEM)e.Item;

			PRODUCTION_ITEM pi = (PRODUCTION_ITEM)sender;

			bool buildWarnings = e is ProductionItemValidationArgs;

			switch (e.Level)
			{
				case ValidationLevel.Low:
					if (e.FieldName == "IdScalingRatio")
					{
						e.AddError(new InvalidProductionCalculationCardItemScalingRatioValidationError(cci, buildWarnings));
					}

					if (e.FieldName == "QuantityLot")
					{
						e.AddError(new InvalidProductionItemLotsValidationError(cci, buildWarnings));
					}

					break;
				case ValidationLevel.Medium:
					if (validateLot)
					{
						OnValidateLot(pi, p, cci, e);
					}

					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}
		/// <summary>
		/// Low level checks single fields and Medium level the whole row. The GOS_CONTRACT checks
		/// are added only when the supplier check is enabled, as errors under "LOCK" and as
		/// warnings otherwise.
		/// </summary>
		public void ValidateItem(object sender, PRODUCTION obj, GOS_CONTRACT gosContract, ValidationArgs e)
		{
			var item = (PRODUCTION_ITEM)e.Item;
			var production = (PRODUCTION)sender;

			var supplierDataCheck = _productionGoodsCheckGkSpecification;

			// A missing check record gives null. Null is not "NONE", so the checks stay enabled,
			// and since it is not "LOCK" they are added as warnings.
			var goodsCheckGkValue = supplierDataCheck == null ? null : supplierDataCheck.ACTION;
			var isGoodsCheckEnabled = goodsCheckGkValue != "NONE";
			var isGoodsCheckLockEnabled = goodsCheckGkValue == "LOCK";

			switch (e.Level)
			{
				case ValidationLevel.Low:
					if (e.FieldName == "IdScalingRatio")
					{
						e.AddError(new InvalidProductionItemScalingRatioValidationError(item));
					}
					if (e.FieldName == "Quantity")
					{
						e.AddError(new InvalidProductionItemQuantityValidationError(item));
						e.AddError(new InvalidWeightQuantityValidationError(item.Quantity, item.IsWeight));
						if (isGoodsCheckEnabled)
						{
							if (isGoodsCheckLockEnabled)
							{
								e.AddError(new InvalidGosContractProductionItemQuantityValidationError(item, gosContract));
							}
							else
							{
								e.AddError(new InvalidGosContractProductionItemQuantityValidationWarning(item, gosContract));
							}
						}
					}
					if (e.FieldName == "PriceSal")
					{
						e.AddError(new InvalidPriceSalValidationError(item));
						if (isGoodsCheckEnabled)
						{
							if (isGoodsCheckLockEnabled)
							{
								e.AddError(new InvalidGosContractProductionItemPriceValidationError(item, gosContract));
								e.AddError(new InvalidGosContractProductionItemReferentPriceValidationError(item, gosContract));
								e.AddError(new InvalidGosContractProductionItemSumValidationError(production, gosContract));
							}
							else
							{
								e.AddError(new InvalidGosContractProductionItemPriceValidationWarning(item, gosContract));
								e.AddError(new InvalidGosContractProductionItemReferentPriceValidationWarning(item, gosContract));
								e.AddError(new InvalidGosContractProductionItemSumValidationWarning(production, gosContract));
							}
						}
					}
					break;
				case ValidationLevel.Medium:
					e.AddError(new InvalidProductionItemCalculationCardItemsValidationError(item));
					// Recipe lines are validated without their lots, and then every lot of the
					// item is validated once with a null cci. This way no lot is checked twice.
					OnValidateCalculationCard(item, production, e, false);
					OnValidateLot(item, production, null, e);
					e.AddError(new InvalidItemCostValidationError(item));

					if (isGoodsCheckEnabled)
					{
						if (isGoodsCheckLockEnabled)
						{
							e.AddError(new InvalidGosContractProductionItemCheckExistsItemValidationError(item, gosContract));
						}
						else
						{
							e.AddError(new InvalidGosContractProductionItemCheckExistsItemValidationWarning(item, gosContract));
						}
					}
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}
		/// <summary>
		/// Header checks go into e and item-level GOS_CONTRACT checks into e2. The contract
		/// quantity and sum caches are refreshed first, so those checks see current server figures.
		/// The method returns the verdict of ContinueWithWarningsAndBreakOnErrors over both sets,
		/// and ValidateAndProc posts only when it is true.
		/// </summary>
		public bool ValidateObject(IBusinessObject item)
		{
			PRODUCTION obj = (PRODUCTION) item;

			ValidationArgs e = new ValidationArgs(obj);

			e.AddError(new InvalidDateValidationError(obj));
			e.AddError(new InvalidStoreValidationError(obj));
			e.AddError(new InvalidStoreToValidationError(obj));
			e.AddError(new InvalidStoreContractorValidationError(obj));
			e.AddError(new InvalidProductionItemsCountValidationError(obj));
			e.AddError(new InvalidSumSalValidationError(obj));
			e.AddError(new InvalidGosContractValidationError(obj));

			List<Guid> listOfIdGoodsGlobal = new List<Guid>();
			foreach (PRODUCTION_ITEM item2 in obj.Items)
			{
				listOfIdGoodsGlobal.Add(item2.IdGoodsGlobal);
			}

			LoadProductionItemsProcItemsQuantityOfGosContract(listOfIdGoodsGlobal, obj.IdGosContract);

			LoadProductionItemsProcItemsSumOfGosContract(obj.IdGosContract);

			ValidationArgs e2 = new ValidationArgs(obj);
			GosContractController gosContractController = new GosContractController();

			GOS_CONTRACT gosContract = gosContractController.Load(obj.IdGosContract);

			//Выполняем проверку позиций документа
			ValidateItems(obj, gosContract, e2);
			// Summary warnings for the items are added to e2 before the verdict.
			ValidationUtils.GetValidationItemSummaryWarnings(e2, obj.Items);

			return
					ValidationUtils.ContinueWithWarningsAndBreakOnErrors(new[] { e,
					                                                                            e2
					                                                           });
		}

		/// <summary>
		/// When the check is enabled, each item gets four contract checks: presence, reference
		/// price, price and quantity. The document then gets one sum check. All of them are errors
		/// under "LOCK" and warnings otherwise, and "NONE" adds nothing.
		/// </summary>
		public void ValidateItems(PRODUCTION production, GOS_CONTRACT gosContract, ValidationArgs e)
		{
			var supplierDataCheck = _productionGoodsCheckGkSpecification;
			var goodsCheckGkValue = supplierDataCheck == null ? null : supplierDataCheck.ACTION;
			var isGoodsCheckEnabled = goodsCheckGkValue != "NONE";
			if (isGoodsCheckEnabled)
			{
				bool isGoodsCheckLockEnabled = goodsCheckGkValue == "LOCK";

				foreach (PRODUCTION_ITEM productionItem in production.Items)
				{
					if (isGoodsCheckLockEnabled)
					{
						e.AddError(new InvalidGosContractProductionItemCheckExistsItemValidationError(productionItem, gosContract));
						e.AddError(new InvalidGosContractProductionItemReferentPriceValidationError(productionItem, gosContract));
						e.AddError(new InvalidGosContractProductionItemPriceValidationError(productionItem, gosContract));
						e.AddError(new InvalidGosContractProductionItemQuantityValidationError(productionItem, gosContract));
					}
					else
					{
						e.AddError(new InvalidGosContractProductionItemCheckExistsItemValidationWarning(productionItem, gosContract));
						e.AddError(new InvalidGosContractProductionItemReferentPriceValidationWarning(productionItem, gosContract));
						e.AddError(new InvalidGosContractProductionItemPriceValidationWarning(productionItem, gosContract));
						e.AddError(new InvalidGosContractProductionItemQuantityValidationWarning(productionItem, gosContract));
					}
				}

				if (isGoodsCheckLockEnabled)
				{
					e.AddError(new InvalidGosContractProductionItemSumValidationError(production, gosContract));
				}
				else
				{
					e.AddError(new InvalidGosContractProductionItemSumValidationWarning(production, gosContract));
				}
			}
		}

		private SUPPLIER_DATA_CHECK GetProductionGoodsCheckGkSpecification()
		{
			var supplierDataChecks_BL = new SupplierDataChecks_BL();
			// Looks the check record up by its fixed string id.
			return supplierDataChecks_BL.GetById("PRODUCTION_GOODS_CHECK_GK_SPECIFICATION");
		}

		public PRODUCTION_CALCULATION_CARD_ITEM LoadProductionCalculationCardItem(long idGoods, Guid idMakeGoodsGlobal)
		{
			return _bl.LoadProductionCalculationCardItem(idGoods, idMakeGoodsGlobal);
		}

		/// <summary>
		/// Reservation is kept per production item under IdProductionItemGlobal. The document-level
		/// overrides fan out over the items, and the controller reference lets them reload the last
		/// saved state.
		/// </summary>
		private class DocumentReserveProduction : DocumentReserve
		{
			private readonly ProductionController _controller;

			public DocumentReserveProduction(ProductionController controller)
			{

				_controller = controller;
			}

			public override long GetTimestamp(object editObject)
			{
				var load = (PRODUCTION)editObject;
				// The timestamp is taken by the document's global id.
				return GetTimestamp(load.IdProductionGlobal);
			}

			/// <summary>
			/// Each item is reserved through the base per-object call. The method returns null
			/// rather than a list of reserved items.
			/// </summary>
			public override List<DocReserveItem> ActualReserve(object editObject, long ts)
			{
				var load = (PRODUCTION)editObject;
				foreach (PRODUCTION_ITEM productionItem in load.Items)
				{
					ActualReserveItem(productionItem, ts);
				}
				return null;
			}

			private void ActualReserveItem(PRODUCTION_ITEM item, long ts)
			{
				base.ActualReserve(item, ts);
			}

			/// <summary>
			/// The reservations for the edited items are cleared first. Then the last saved version
			/// is reloaded, and if it exists, its items are reserved again. For a document with no
			/// saved version, only the clearing happens.
			/// </summary>
			public override void RevertReserve(object editObject, List<DocReserveItem> reservedItems,
			                                   long ts)
			{
				var load = (PRODUCTION)editObject;
				// последние сохраненные данные
				var loadOld = (PRODUCTION)_controller.Load(BaseObjectController.ToDataRowItem(load), EEditMode.Edit);

				// удаление и снятие старого резервирования по новым данным
				foreach (PRODUCTION_ITEM item in load.Items)
				{
					ClearReserveItem(item, ts);
				}
				if (loadOld == null) return;
				// ставим резерв по последним сохраннным данным
				foreach (var productionItem in loadOld.Items)
				{
					ActualReserveItem(productionItem, ts);
				}

			}

			/// <summary>
			/// The saved document is loaded by id alone. If it is not found, nothing is cleared.
			/// </summary>
			public override void ClearReserve(Guid idDocGlobal, long ts)
			{
				var load = (PRODUCTION)_controller.Load(new DataRowItem(0, idDocGlobal, null, null), EEditMode.Edit);
				if (load == null) return;
				foreach (PRODUCTION_ITEM item in load.Items)
				{
					ClearReserveItem(item, ts);
				}
			}

			private void ClearReserveItem(PRODUCTION_ITEM item, long ts)
			{
				base.ClearReserve(item.IdProductionItemGlobal, ts);
			}

			public override void DelReserve(Guid idDocGlobal, List<IReserveDocItem> items, long ts)
			{
				base.DelReserve(idDocGlobal, items, ts);
			}

			public override decimal UpdReserve(Guid idDocGlobal, IReserveDocItem item, long ts)
			{
				return base.UpdReserve(idDocGlobal, item, ts);
			}

			/// <summary>
			/// Each item is updated through the PRODUCTION_ITEM overload below, which passes it to
			/// the base per-object update.
			/// </summary>
			public override void UpdReserve(object editObject, long ts)
			{
				var doc = (PRODUCTION)editObject;
				foreach (var item in doc.Items)
				{
					UpdReserve(item, ts);
				}
			}

			public void UpdReserve(PRODUCTION_ITEM editObject, long ts)
			{
				base.UpdReserve(editObject, ts);
			}
		}

		/// <summary>
		/// Gives the controller item- and lot-level entry points that supply the feature's current
		/// Ts to the shared reserver.
		/// </summary>
		private class DocumentReserveFeatureProduction : DocumentReserveFeature
		{
			private readonly DocumentReserve _reserver;

			public DocumentReserveFeatureProduction(DocumentReserve reserver) : base(reserver)
			{

				_reserver = reserver;
			}

			public void UpdReserve(PRODUCTION_ITEM item)
			{
				((DocumentReserveProduction)_reserver).UpdReserve(item, Ts);
			}
			public void UpdReserve(PRODUCTION_ITEM item, PRODUCTION_ITEM_LOT lot)
			{
				lot.QuantityRem = _reserver.UpdReserve(item.IdProductionItemGlobal, lot, Ts);
			}

			public void DelReserve(PRODUCTION_ITEM item)
			{
				// The item is passed together with its IReserveDoc items, so all of its reserved
				// lots are released in one call.
				base.DelReserve(item, ((IReserveDoc)item).Items);
			}

			public void DelReserve(PRODUCTION_ITEM item, PRODUCTION_ITEM_LOT lot)
			{
				// Only the given lot is released, wrapped in a one-element list.
				_reserver.DelReserve(item.IdProductionItemGlobal, new List<IReserveDocItem> { lot }, Ts);
			}
		}
		/// <summary>
		/// Connects the store-reminder check to the document's source or destination store. The
		/// mode picked in the constructor selects the XML node name and the property that is read
		/// and written.
		/// </summary>
		private class ProductionStoreReminderFeature : StoreReminderFeature
		{
			private readonly int _storeTypeCheckMode;
			private readonly string _storeNodeName;

			public ProductionStoreReminderFeature(int storeTypeCheckMode)
			{
				_storeTypeCheckMode = storeTypeCheckMode;

				if (_storeTypeCheckMode == 1)
				{
					_storeNodeName = "ID_STORE";
				}

				if (_storeTypeCheckMode == 2)
				{
					_storeNodeName = "ID_STORE_TO";
				}

				// Any mode other than 1 or 2 leaves the node name null and is rejected here.
				if (_storeNodeName == null)
				{
					throw new ArgumentException("storeTypeCheckMode");
				}
			}

			protected override string StoreNodeName
			{
				get { return _storeNodeName; }
			}

			protected override int DocumentTypeId
			{
				get { return 29; } // ID_DOCUMENT_TYPE в таблице DIC_DOCUMENT_TYPE
			}

			protected override string Mnemocode
			{
				get { return "PRODUCTION"; }
			}

			protected override int StoreTypeCheckMode
			{
				get { return _storeTypeCheckMode; }
			}

			/// <summary>
			/// Mode 1 reads IdStore and mode 2 reads IdStoreTo. Any other mode throws.
			/// </summary>
			protected override long GetStore(object editObject, int storeTypeCheckMode)
			{
				if (storeTypeCheckMode == 1)
				{
					return ((PRODUCTION)editObject).IdStore;
				}
				if (storeTypeCheckMode == 2)
				{
					return ((PRODUCTION)editObject).IdStoreTo;
				}

				throw new ArgumentException("storeTypeCheckMode");
			}

			/// <summary>
			/// Mode 1 writes IdStore and mode 2 writes IdStoreTo. Any other mode leaves the
			/// document unchanged.
			/// </summary>
			protected override void SetStore(object editObject, int storeTypeCheckMode, long idStore)
			{
				if (storeTypeCheckMode == 1)
				{
					((PRODUCTION)editObject).IdStore = idStore;
				}

				if (storeTypeCheckMode == 2)
				{
					((PRODUCTION)editObject).IdStoreTo = idStore;
				}
			}
		}
		/// <summary>
		/// Turns a production item and a candidate sale price into the pricing item used for
		/// rounding. The supplier side comes from the item's total Cost, which includes VAT, and
		/// the retail side from the per-unit priceSal, which includes VAT. Example: Cost 220,
		/// Quantity 2, VatSal 10, priceSal 150 give SUPPLIER_PRICE_VAT 110, SUPPLIER_PRICE 100,
		/// SUPPLIER_SUM 200, SUPPLIER_VAT_SUM 20, RETAIL_SUM_VAT 300 and RETAIL_ADPRICE_PER_UNIT
		/// 40.
		/// </summary>
		private class ProductionPricingItem : IPricingItem
		{
			public ProductionPricingItem(PRODUCTION_ITEM item, decimal priceSal)
			{
				IdGoods = item.IdGoods;
				Important = item.Important;
				IdGosContractGoods = Guid.Empty;
				QUANTITY = item.Quantity;
				REGISTER_PRICE = item.RegisterPrice;
				PRODUCER_PRICE = 0;
				VAT = item.VatSal;
				SUPPLIER_ADPRICE = 0;
				// Values divided by quantity fall back to 0 when Quantity is 0. The sums do not
				// divide by quantity and are always computed.
				SUPPLIER_PRICE = item.Quantity != 0 ? item.Cost / item.Quantity / (1 + item.VatSal / 100) : 0;
				SUPPLIER_VAT = item.VatSal;
				SUPPLIER_VAT_PER_UNIT = item.Quantity != 0 ? item.Cost / item.Quantity - item.Cost / item.Quantity / (1 + item.VatSal / 100) : 0;
				SUPPLIER_PRICE_VAT = item.Quantity != 0 ? item.Cost / item.Quantity : 0;
				SUPPLIER_SUM = item.Cost / (1 + item.VatSal / 100);
				SUPPLIER_VAT_SUM = item.Cost - item.Cost / (1 + item.VatSal / 100);
				SUPPLIER_SUM_VAT = item.Cost;
				RETAIL_ADPRICE_PER_UNIT = item.Quantity != 0 ? priceSal - item.Cost / item.Quantity : 0;
				RETAIL_ADPRICE = item.AdpriceSal;
				// Net price is the gross price divided by 1 + VAT/100. For example, 150 at 10%
				// gives about 136.36.
				RETAIL_PRICE = priceSal / (1 + item.VatSal / 100);
				RETAIL_VAT = item.VatSal;
				RETAIL_PRICE_VAT = priceSal;
				RETAIL_SUM = priceSal * item.Quantity / (1 + item.VatSal / 100);
				RETAIL_VAT_SUM = priceSal * item.Quantity - priceSal * item.Quantity / (1 + item.VatSal / 100);
				RETAIL_SUM_VAT = priceSal * item.Quantity;
				FACT_ADPRICE = 0;
				NUMERATOR = item.Numerator;
				DENOMINATOR = item.Denominator;
				MAX_PRICE_SAL = item.MaxPriceSal;
			}

			public decimal QUANTITY
			{
				get; set;
			}

			public decimal REGISTER_PRICE
			{
				get; set;
			}

			public decimal PRODUCER_PRICE
			{
				get; set;
			}

			public decimal VAT
			{
				get; set;
			}

			public decimal SUPPLIER_ADPRICE
			{
				get; set;
			}

			public decimal SUPPLIER_PRICE
			{
				get; set;
			}

			public decimal SUPPLIER_VAT
			{
				get; set;
			}

			public decimal SUPPLIER_VAT_PER_UNIT
			{
				get; set;
			}

			public decimal SUPPLIER_PRICE_VAT
			{
				get; set;
			}

			public decimal SUPPLIER_SUM
			{
				get; set;
			}

			public decimal SUPPLIER_VAT_SUM
			{
				get; set;
			}

			public decimal SUPPLIER_SUM_VAT
			{
				get; set;
			}

			public decimal RETAIL_ADPRICE_PER_UNIT
			{
				get; set;
			}

			public decimal RETAIL_ADPRICE
			{
				get; set;
			}

			public decimal RETAIL_PRICE
			{
				get; set;
			}

			public decimal RETAIL_VAT
			{
				get; set;
			}

			public decimal RETAIL_PRICE_VAT
			{
				get; set;
			}

			public decimal RETAIL_SUM
			{
				get; set;
			}

			public decimal RETAIL_VAT_SUM
			{
				get; set;
			}

			public decimal RETAIL_SUM_VAT
			{
				get; set;
			}

			public decimal FACT_ADPRICE
			{
				get; set;
			}
			public int NUMERATOR { get; private set; }

			public int DENOMINATOR { get; private set; }

			public decimal MAX_PRICE_SAL { get; private set; }

			public string RetailPriceChangeReason { get; set; }

			public long IdGoods { get; private set; }

			public bool Important { get; private set; }

			public Guid IdGosContractGoods { get; private set; }
		}
		/// <summary>
		/// Pricing context for a production: the destination store and destination contractor take
		/// the roles of store and supplier.
		/// </summary>
		private class ProductionPricingEnvironment : IPricingEnvironment
		{
			public ProductionPricingEnvironment(PRODUCTION production)
			{
				IdStore = production.IdStoreTo;

				IdSupplier = production.IdContractorTo;
			}

			public PricingSourceType PricingSource
			{
				get
				{
					return PricingSourceType.Analitic;
				}
			}

			public long IdStore { get; private set; }

			public long IdSupplier { get; private set; }
		}
		/// <summary>
		/// Used when the destination store is 0. It rounds the VAT-inclusive retail price to two
		/// decimals with Math.Round's default to-even rule, so 10.125 becomes 10.12.
		/// </summary>
		private class SimpleProductionItemCalculator : IProductionItemCalculator
		{
			public decimal RoundRetailPrice(ProductionPricingItem item)
			{
				return Math.Round(item.RETAIL_PRICE_VAT, 2);
			}
		}
		private class PricingModelProductionItemCalculator : CachedPricingCalculator, IProductionItemCalculator
		{
			public PricingModelProductionItemCalculator(long modelId, ILinkedPricingModels linkedPricingModels)
					: base(modelId, linkedPricingModels)
			{
			}

			/// <summary>
			/// The item is stored on the calculator before rounding, because the IdGoods, Important
			/// and IdGosContractGoods overrides read it from PricingItem.
			/// </summary>
			public decimal RoundRetailPrice(ProductionPricingItem item)
			{
				PricingItem = item;

				return RoundRetailPrice();
			}

			protected override long IdGoods
			{
				get { return ((ProductionPricingItem)PricingItem).IdGoods; }
			}

			protected override bool Important
			{
				get { return ((ProductionPricingItem)PricingItem).Important; }
			}

			protected override long IdStore
			{
				get { return ((ProductionPricingEnvironment)Environment).IdStore; }
			}

			protected override long IdSupplier
			{
				get { return ((ProductionPricingEnvironment)Environment).IdSupplier; }
			}

			protected override Guid IdGosContractGoods
			{
				get { return ((ProductionPricingItem)PricingItem).IdGosContractGoods; }
			}
		}
		/// <summary>
		/// Store 0 gets the shared simple calculator. Any other destination store gets one
		/// pricing-model calculator, created on first use and kept for the life of this factory.
		/// That calculator is initialized with the environment of the production that first asked
		/// for the store.
		/// </summary>
		private class ProductionCalculatorFactory
		{
			private readonly SimpleProductionItemCalculator _simpleProductionItemCalculator = new SimpleProductionItemCalculator();
			private readonly Dictionary<long, IProductionItemCalculator> _storeCalculators = new Dictionary<long, IProductionItemCalculator>();

			public IProductionItemCalculator Get(PRODUCTION production)
			{
				long idStore = production.IdStoreTo;

				if (idStore == 0)
				{
					return _simpleProductionItemCalculator;
				}

				if (!_storeCalculators.ContainsKey(idStore))
				{
					// The pricing model id is found by store. The same id is used for the main
					// calculator and as the root of the linked models.
					long refIdModel = CachedPricingBl.GetModelIdByStoreId(idStore);
					long forIdModel = refIdModel;

					var calculator = 
						new PricingModelProductionItemCalculator(refIdModel, new LinkedPricingModels(forIdModel, (id) =>
								{
									var linkedCalculator = new PricingModelProductionItemCalculator(id, null);

									linkedCalculator.Init(new ProductionPricingEnvironment(production));

									return linkedCalculator;
								}));
					calculator.Init(new ProductionPricingEnvironment(production));

					_storeCalculators.Add(idStore, calculator);
				}

				return _storeCalculators[idStore];
			}
		}
		/// <summary>
		/// Evaluates the configured sum, markup and tariff formulas. Each method returns false with
		/// result 0 when the quantity is zero or the formula cannot be evaluated, and callers then
		/// leave the item's fields as they are.
		/// </summary>
		private class Calculator
		{
			private readonly ProductionItemFormulaCollection _formulaCollection;

			public Calculator(ProductionItemFormulaCollection formulaCollection)
			{
				_formulaCollection = formulaCollection;
			}

			/// <summary>
			/// The tariff formula gets per-unit values: Sum is the unit price and Cost is the cost
			/// per unit. For example, PriceSal 150, Quantity 2 and Cost 220 give Sum 150 and Cost
			/// 110.
			/// </summary>
			private ProductionItemFormulaCalculationContext GetContextForCalculateTariff(PRODUCTION_ITEM item)
			{
				return new ProductionItemFormulaCalculationContext
				{
					AdpriceSal = (double)item.AdpriceSal,
					Sum = (double)item.PriceSal,
					Cost = (double)(item.Cost / item.Quantity),
					TariffItem = (double)item.TariffItem,
					VatSal = (double)item.VatSal
				};
			}

			/// <summary>
			/// The price and markup formulas get totals: with the same item, Sum is 300 and Cost is
			/// 220.
			/// </summary>
			private ProductionItemFormulaCalculationContext GetContext(PRODUCTION_ITEM item)
			{
				return new ProductionItemFormulaCalculationContext
				{
					AdpriceSal = (double)item.AdpriceSal,
					Sum = (double)(item.PriceSal * item.Quantity),
					Cost = (double)item.Cost,
					TariffItem = (double)item.TariffItem,
					VatSal = (double)item.VatSal
				};
			}

			public bool CalculatePrice(PRODUCTION_ITEM item, out decimal result)
			{
				if (item.Quantity == 0)
				{
					result = 0;
					return false;
				}

				double a;
				if (!ProductionItemFormulaCalculatator.TryCalculate(GetContext(item), _formulaCollection.SumFormula, out a))
				{
					result = 0;
					return false;
				}

				// The sum formula yields a total, which is divided back to a unit price. A result
				// of 300 for quantity 2 gives 150.
				result = (decimal)a / item.Quantity;

				return true;
			}

			public bool CalculateAdprice(PRODUCTION_ITEM item, out decimal result)
			{
				if (item.Quantity == 0)
				{
					result = 0;
					return false;
				}

				double a;
				if (!ProductionItemFormulaCalculatator.TryCalculate(GetContext(item), _formulaCollection.AdpriceSalFormula, out a))
				{
					result = 0;
					return false;
				}

				// The markup formula result is used directly, with no per-unit division.
				result = (decimal)a;

				return true;
			}

			public bool CalculateTariff(PRODUCTION_ITEM item, out decimal result)
			{
				if (item.Quantity == 0)
				{
					result = 0;
					return false;
				}

				double a;
				if (!ProductionItemFormulaCalculatator.TryCalculate(GetContextForCalculateTariff(item), _formulaCollection.TariffFormula, out a))
				{
					result = 0;
					return false;
				}

				result = (decimal) a;

				return true;
			}
		}
		/// <summary>
		/// Marks item-level aggregated checks, so the lot and recipe-line validators can detect
		/// them with an "is" test and build warnings.
		/// </summary>
		private class ProductionItemValidationArgs : ValidationArgs
		{
			public ProductionItemValidationArgs(object item) : base(item)
			{
			}

			public ProductionItemValidationArgs(object item, string fieldName) : base(item, fieldName)
			{
			}
		}
		/// <summary>
		/// Implemented by the simple two-decimal calculator and by the pricing-model calculator,
		/// and chosen per destination store by ProductionCalculatorFactory.
		/// </summary>
		private interface IProductionItemCalculator
		{
			decimal RoundRetailPrice(ProductionPricingItem item);
		}
		#endregion
	}
}

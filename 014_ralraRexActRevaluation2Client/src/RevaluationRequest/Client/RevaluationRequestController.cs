/*
 * Manages revaluation requests on the client. It loads, saves and validates requests, and it runs
 * delete, restore, process, unprocess and act creation on a grid row through the base class's
 * LockableObjectOperation, refreshing the grid after each. To create acts, it loads the request's
 * remains and keeps those that match the request lines. It then groups them by pricing model,
 * recalculates and validates each remain, and drops rejected remains before calling the business
 * layer. The automatic path also processes every act it creates. LockedItems records the row and
 * resource-code pairs held during these runs.
 */
namespace ralraRex.ActRevaluation2.Client.RevaluationRequest.Client
{
	using BusinessObjects;
	using CommonEx.Base.ObjectController;
	using CommonEx.Base.Validation;
	using MetaData;
	using MetaData.Client;
	using MetaData.Core;
	using Pricing.Compilation;
	using Server;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows.Forms;
	using RevaluationRequestBase = BusinessObjects.RevaluationRequest;

	public class RevaluationRequestController : BaseObjectController
	{
		/// <summary>
		/// Business-layer object that serves every server call made by this controller.
		/// </summary>
		private readonly RevaluationRequestBl _bl;

		public RevaluationRequestController()
			: this(null)
		{
			// LockedItems is created by the constructor taking a grid controller.
		}

		public RevaluationRequestController(IGridController gridController)
			: base(gridController)
		{
			_bl = new RevaluationRequestBl();
			LockedItems = new List<Tuple<DataRowItem, string>>();
		}
		/// <summary>
		/// Each pair holds a row and the lock resource code under which it is held. Pairs are added
		/// before an item is locked or processed and removed afterwards.
		/// </summary>
		public List<Tuple<DataRowItem, string>> LockedItems { get; private set; }
		public override BaseForm EditForm { get { return new RevaluationRequestForm(); } }
		public override bool CanNavigate { get { return true; } }
		public override bool Lockable { get { return true; } }
		public override string LockResourceCode { get { return "REVALUATION_REQUEST"; } }

		public void Delete(DataRowItem item)
		{
			LockableObjectOperation(_bl.Delete, item);
			RefreshGrid(item);
		}

		public void Restore(DataRowItem item)
		{
			LockableObjectOperation(_bl.Restore, item);
			RefreshGrid(item);
		}

		public void Proc(DataRowItem item)
		{
			LockableObjectOperation(ValidateAndProc, item);
			RefreshGrid(item);
		}

		/// <summary>
		/// The business-layer Proc is called only when object-level validation succeeds. On failure
		/// the method returns quietly, and Proc still refreshes the grid.
		/// </summary>
		private void ValidateAndProc(DataRowItem item)
		{
			var obj = (RevaluationRequestBase)Load(item, EEditMode.Edit);
			if (!ValidateObject(obj))
				return;
			_bl.Proc(item.Id);
		}

		public void UnProc(DataRowItem item)
		{
			LockableObjectOperation(_bl.UnProc, item);
			RefreshGrid(item);
		}

		public void CreateRevaluation(DataRowItem item)
		{
			LockableObjectOperation(LoadAndCreateRevaluation, item);
			RefreshGrid(item);
		}

		private void LoadAndCreateRevaluation(DataRowItem item)
		{
			var obj = (RevaluationRequestBase)Load(item, EEditMode.Edit);
			CreateRevaluation(obj);
		}

		/// <summary>
		/// Entry point for callers that already hold the loaded request. The method locks the row
		/// itself and unlocks it in finally, so an exception during creation still releases the
		/// lock and removes the tuple from LockedItems.
		/// </summary>
		public void CreateRevaluationAuto(DataRowItem item, RevaluationRequestBase obj)
		{
			var tuple = new Tuple<DataRowItem, string>(item, LockResourceCode);
			LockedItems.Add(tuple);
			Lock(item);
			try
			{
				CreateRevaluationAndProc(obj);
			}
			finally
			{
				Unlock(item);
				LockedItems.Remove(tuple);
			}
		}

		/// <summary>
		/// Interactive path: BeforeCreateRevaluation may show dialogs here, and acts are created
		/// without being processed.
		/// </summary>
		private void CreateRevaluation(RevaluationRequestBase obj)
		{
			List<RevaluationRequestPricingItem> remains;
			if (BeforeCreateRevaluation(obj, false, out remains))
			{
				_bl.CreateRevaluation(obj.ID_REVALUATION_REQUEST, remains);
			}
		}

		/// <summary>
		/// Automatic path: acts are created and processed with no user prompts, and each step is
		/// traced to the logger.
		/// </summary>
		private void CreateRevaluationAndProc(RevaluationRequestBase obj)
		{
			List<RevaluationRequestPricingItem> remains;
			if (BeforeCreateRevaluation(obj, true, out remains))
			{
				Logger.Trace("Успешно пройдена валидацию перед созданием акта переоценки");
				var createdActs = _bl.CreateRevaluationAndProc(obj.ID_REVALUATION_REQUEST, remains);

                // An empty result list means no act was produced; the method logs this and stops.
                if (createdActs.Count > 0)
                {
                    foreach (var revaluationGlobalGuid in createdActs)
                    {
                        // Empty guids in the result are skipped and not processed.
                        if (revaluationGlobalGuid == Guid.Empty)
                            continue;
                        Logger.Trace(String.Format("Создан акт переоценки ID_ACT_REVALUATION2_GLOBAL = {0} для заявки на  переоценку ID_REVALUATION_REQUEST = {1}", revaluationGlobalGuid,obj.ID_REVALUATION_REQUEST));

                        // Each created act is processed by its own ActRevaluation2Controller. The
                        // controller receives a row that carries only the act's global guid, and
                        // that row is listed in LockedItems under the act controller's resource
                        // code while Proc runs.
                        var gridController2 = new GridController();
                        var actRevaluationController = new ActRevaluation2Controller(gridController2, true);
                        var actItem = new DataRowItem();
                        actItem.Guid = revaluationGlobalGuid; 
                        var lockedItem = new Tuple<DataRowItem, string>(actItem, actRevaluationController.LockResourceCode);
                        LockedItems.Add(lockedItem);
                        actRevaluationController.Proc(actItem);

                        LockedItems.Remove(lockedItem);
                    }
                    
                }
                else
                {
                    Logger.Trace(String.Format( "Не создан акт переоценки для заявки на  переоценку ID_REVALUATION_REQUEST = {0}" , obj.ID_REVALUATION_REQUEST));
                    return;
                }
			}
			else
			{
				Logger.Trace("Не успешно пройдена валидация перед созданием акта переоценки");
			}
		}

		/// <summary>
		/// Fills remains, recalculates them and marks the invalid ones. It returns false when act
		/// creation should stop. The remains that are left are what the business layer receives.
		/// </summary>
		private bool BeforeCreateRevaluation(RevaluationRequestBase obj, bool autoCreate, out List<RevaluationRequestPricingItem> remains)
		{
			remains = GetSortedByLotRemains(obj);

			var calculation = new RevaluationRequestCalculation(obj, remains);
			calculation.Calculate();
			// License checks inside validation run only on the interactive path.
			var checkLicense = !autoCreate;
			calculation.Validate(checkLicense);

			if (autoCreate)
			{
				// The automatic path drops duplicate-lot remains without asking. If every remain
				// was a duplicate, nothing is created.
				remains.RemoveAll(item => calculation.DuplicateBaseRequestLots.Contains(item));

				if (remains.Count == 0)
					return false;
			}
			else
			{
				// Duplicate-lot handling runs interactively only with the MarketingActs module
				// licensed. Declining the dialog cancels creation.
				if (LicenseChecker.TryModuleLicensed(LicensedModules.MarketingActs))
				{
					if (!calculation.AskForContinueWoDuplicateLots())
						return false;

					remains.RemoveAll(item => calculation.DuplicateBaseRequestLots.Contains(item));
				}

				// When the system option is on, invalid remains are removed. An empty list also
				// satisfies All, so it shows the error and returns false.
				if (GetRemoveInvalidItemsOptionValue())
				{
					// Проверка, что в заявке есть строки, которые прошли валидацию
					if (remains.All(x => x.NotValid))
					{
						MessageBoxEx.ShowErr("Заявка не содержит строк, корректно прошедших проверку. Акт переоценки не может быть создан ");
						return false;
					}
					remains.RemoveAll(item => item.NotValid);
				}
			}
			return true;
		}

		private bool GetRemoveInvalidItemsOptionValue()
		{
			// Only the exact value "1" turns the option on. Any other value, null included, leaves
			// invalid remains in place.
			var removeInvalidItemsValue = CommonEx.SysOption.GetValue("REVAULATION_ALLOW_REMOVING_INVALID_ITEMS");
			bool removeInvalidItems = removeInvalidItemsValue == "1";
			return removeInvalidItems;
		}

		/// <summary>
		/// Selects the remains that the request lines cover. All remains of goods that have a line
		/// without a lot come first, followed by remains whose goods and lot both match a
		/// lot-specific line. Remains of goods with no line are dropped, and the result keeps the
		/// order from LoadRemains within each group.
		/// </summary>
		private List<RevaluationRequestPricingItem> GetSortedByLotRemains(RevaluationRequestBase request)
		{
			List<RevaluationRequestPricingItem> remains = _bl.LoadRemains(request.RowId);
			var remainsToCalc = new List<RevaluationRequestPricingItem>();
            // Both queries are deferred, so they are evaluated again for each remain checked
            // below.
            IEnumerable<long> goodsIdWithoutLot = request.Items.Where(itm => itm.LotId == Guid.Empty).Select(itm=>itm.IdGoods);
			var goodIdAndSpecialLot = request.Items.Where(itm => itm.LotId != Guid.Empty).Select(itm => new {GoodId = itm.IdGoods, LotId= itm.LotId});

			// A goods line without a lot selects every remain of that goods. A line for a specific
			// lot of the same goods adds no further remain.
			remainsToCalc.AddRange(remains.Where(rem => goodsIdWithoutLot.Any(el=>el == rem.IdGoods)));
			remainsToCalc.AddRange(remains.Where(rem => !goodsIdWithoutLot.Any(el => el == rem.IdGoods) && goodIdAndSpecialLot.Any(el => rem.IdGoods == el.GoodId && rem.IdLotGlobal == el.LotId)));

			return remainsToCalc;
		}

		public override bool CanModifyObject(IBusinessObject item)
		{
			var obj = (RevaluationRequestBase)item;
			// Only requests in the SAVE state are editable. Load attaches item validation only to
			// these.
			return obj.DocState == "SAVE";
		}

		public void ValidateItem(object sender, ValidationArgs e)
		{
			var request = (RevaluationRequestBase)sender;
			var item = (RevaluationRequestItem)e.Item;

			// Error-level validation adds a check keyed by field name. Warning level adds nothing,
			// and any other level throws.
			switch (e.Level)
			{
				case ValidationLevel.Error:
					if (e.FieldName == "PriceSal")
						e.AddError(new Validation.InvalidPriceSalValidationError(request, item));
					if (e.FieldName == "Goods")
						e.AddError(new Validation.DuplicateGoodsValidationError(request, item));
					break;
				case ValidationLevel.Warning:
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		public static bool IsDuplicateItem(RevaluationRequestItem x, RevaluationRequestItem y)
		{
			// An item never duplicates itself by reference. Two different items with the same
			// goods and lot are duplicates, including when both have an empty lot.
			return ReferenceEquals(x, y) == false && x.IdGoods == y.IdGoods && x.LotId == y.LotId;
		}

		/// <summary>
		/// Returns the first other item in the request that duplicates the given item, in list
		/// order, with null when there is none.
		/// </summary>
		public static bool IsDuplicate(RevaluationRequestBase request, RevaluationRequestItem item, out RevaluationRequestItem duplicate)
		{
			duplicate = null;
			foreach (var itm in (List<RevaluationRequestItem>)request.Items)
			{
				if (IsDuplicateItem(itm, item))
				{
					duplicate = itm;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Adds four request-level error checks and the item summary warnings.
		/// ContinueWithWarningsAndBreakOnErrors then decides the result from both sets.
		/// </summary>
		public bool ValidateObject(IBusinessObject item)
		{
			var obj = (RevaluationRequestBase)item;
			var main = new ValidationArgs(obj);
			main.AddError(new Validation.InvalidLotGuidFillingValidationError(obj));
			main.AddError(new Validation.InvalidRecipientsCountValidationError(obj));
			main.AddError(new Validation.InvalidGoodsCountValidationError(obj));
			main.AddError(new Validation.InvalidRequestTypeValidationError(obj));

			var items = new ValidationArgs(obj);
			ValidationUtils.GetValidationItemSummaryWarnings(items, obj.Items);

			return ValidationUtils.ContinueWithWarningsAndBreakOnErrors(main, items);
		}

		public List<RevaluationRequestItem> LoadItems(List<long> goods)
		{
			return _bl.LoadItems(goods);
		}
		public List<RevaluationRequestItem> LoadItems(List<RevaluationRequestItemApTemplate> apTemplates)
		{
			return _bl.LoadItems(apTemplates);
		}

		public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
		{
			// Add mode always loads id 0. In any other mode, a missing row or a row with id 0
			// gives null rather than a load.
			var id = dataRowItem == null || editMode == EEditMode.Add ? 0 : (int)dataRowItem.Id;
			if (id == 0 && editMode != EEditMode.Add)
				return null;

			var obj = _bl.Load(id, editMode == EEditMode.View);
			if (CanModifyObject(obj))
			{
				obj.ValidateItem = ValidateItem;
			}
			return obj;
		}

		public override void Save(IBusinessObject item)
		{
			_bl.Save((RevaluationRequestBase)item);
		}

		/// <summary>
		/// Groups remains by pricing model, runs one calculator per model and records which remains
		/// fail validation.
		/// </summary>
		private sealed class RevaluationRequestCalculation
		{
			private readonly IndexedRevaluationRequest _request;
			private readonly Dictionary<long, List<RevaluationRequestPricingItem>> _remainsByModel = new Dictionary<long, List<RevaluationRequestPricingItem>>();
			private readonly List<RevaluationRequestPricingItem> _duplicateBaseRequestLots = new List<RevaluationRequestPricingItem>();

			public RevaluationRequestCalculation(RevaluationRequestBase request, List<RevaluationRequestPricingItem> remains)
			{
				_request = new IndexedRevaluationRequest(request);
				foreach (var item in remains)
				{
					// Each remain goes to the list for its IdPricingModel, keeping the input order
					// within the list.
					if (!_remainsByModel.ContainsKey(item.IdPricingModel))
						_remainsByModel.Add(item.IdPricingModel, new List<RevaluationRequestPricingItem>());
					_remainsByModel[item.IdPricingModel].Add(item);
				}
			}

			public List<RevaluationRequestPricingItem> DuplicateBaseRequestLots
			{
				get { return _duplicateBaseRequestLots; }
			}

			public void Calculate()
			{
				foreach (var kv in _remainsByModel)
				{
					// Linked pricing models get their own ActRevaluation2Calculator, created
					// through this factory for each id.
					var calculator = new RevaluationRequestCalculator(kv.Key,
						new LinkedPricingModels(kv.Key, id =>
						{
							var res = new ActRevaluation2Calculator(id, null);
							res.Init(new RevaluationRequestPricingEnvironment());
							return res;
						}));
					calculator.Init(new RevaluationRequestPricingEnvironment());
					foreach (var remain in kv.Value)
					{
						// Remains without a matching request item for their goods and lot are left
						// uncalculated.
						var item = _request.GetItem(remain.IdGoods, remain.IdLotGlobal);
						if (item == null)
							continue;

						calculator.PricingItem = remain;

						PricingEntry entry = null;
						bool priceUpdated = false, priceWithVatUpdated = false;
						decimal price = 0;

						switch (_request.Request.RequestType)
						{
							case RevaluationRequestType.Price:
								priceWithVatUpdated = true;
								entry = calculator.Entries.Find("ЦРсНДС");
								// Scales the request's sale price by the remain's ratio and rounds
								// it to two places. For example, PriceSal 120, Numerator 1 and
								// Denominator 3 give 40.00.
								price = Math.Round(((item.PriceSal * remain.Numerator) / remain.Denominator), 2);
								break;
							case RevaluationRequestType.Adprice:
								priceUpdated = true;
								entry = calculator.Entries.Find("ПРНац");
								price = item.AdpriceSal;
								break;
							default:
								throw new ArgumentOutOfRangeException();
							// Unknown leaves entry null, so no entry is calculated for the remain.
							case RevaluationRequestType.Unknown:
								break;
						}

						if (entry != null)
						{
							calculator.CalcEntry(entry, price, priceUpdated, priceWithVatUpdated);
						}
					}
				}
			}

			public void Validate()
			{
				ValidateDo(true);
			}

			/// <summary>
			/// Checks each remain against every validation type in enum order and stops at the
			/// first Invalid result. NotValid is rewritten for every remain on each run.
			/// </summary>
			private void ValidateDo(bool checkLicense)
			{
				foreach (var kv in _remainsByModel)
				{
					foreach (var remain in kv.Value)
					{
						var notValid = false;

						foreach (RevaluationRequestValidationType e in Enum.GetValues(typeof(RevaluationRequestValidationType)))
						{
							var args = CreateArgs(_request, remain);
							string message, marks;
							var result = RevaluationRequestValidator.IsValid(e, args, checkLicense, out message, out marks);
							if (result == RevaluationRequestValidationResult.Invalid)
							{
								notValid = true;
								// A remain joins DuplicateBaseRequestLots only when the
								// duplicate-lots check is the first one it fails.
								if (e == RevaluationRequestValidationType.CheckDuplicateRequestLots)
								{
									DuplicateBaseRequestLots.Add(remain);
								}
								break;
							}
						}
						remain.NotValid = notValid;
					}
				}
			}

			public void Validate(bool checkLicense)
			{
				ValidateDo(checkLicense);
			}

			/// <summary>
			/// Shows a Yes/No prompt only when duplicate lots were found. Any answer other than Yes
			/// returns false, and having no duplicates returns true.
			/// </summary>
			public bool AskForContinueWoDuplicateLots()
			{
				if (_duplicateBaseRequestLots.Any())
				{
					var result = MessageBox.Show(string.Format("{0}\r\nПродолжить формирование акта переоценки без этих партий?", Properties.Resources.CheckDuplicateBaseRevaluationRequest_SummaryMessage),
												 "Предупреждение", MessageBoxButtons.YesNo, MessageBoxIcon.Error);
					if (result != DialogResult.Yes)
						return false;
				}
				return true;
			}

			private RevaluationRequestValidationArgs CreateArgs(IndexedRevaluationRequest request, RevaluationRequestPricingItem item)
			{
				return new RevaluationRequestValidationArgs(request, item, item);
			}
		}
	}
}

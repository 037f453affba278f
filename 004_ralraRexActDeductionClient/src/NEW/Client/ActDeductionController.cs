/*
 * Manages a write-off act document shown in a grid: it loads a document for editing, saves it, and
 * processes, unprocesses, deletes or restores it. Each of these four grid actions runs inside
 * LockableObjectOperation and then refreshes the grid row. Processing reloads the document and its
 * reserve state and fetches its deduction reason. It then validates the header and rows, unloads
 * the document from the robot, processes it, and clears its reserve and unloaded items.
 * Unprocessing and restoring recompute the current reserve instead. The constructor reads the
 * reason-required flag and the validation settings once, and every validation call on this
 * instance shares them.
 */
using System;
using System.Collections.Generic;
using ralraRex.ActDeduction.Client.DeductionReason.BusinessObject;
using ralraRex.ActDeduction.Client.DeductionReason.Server;
using ralraRex.ActDeduction.Client.NEW.BusinessObject;
using ralraRex.ActDeduction.Client.NEW.Client.ActDeduction.Validation;
using ralraRex.ActDeduction.Client.NEW.RobotBl;
using ralraRex.ActDeduction.Client.NEW.Server;
using ralraRex.Client.Core.Constants;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.CommonEx.Validation;
using ralraRex.Dictionary.Client.Goods.Validation;
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.ActDeduction.Client.NEW.Client
{
	using DeductionReason = ralraRex.ActDeduction.Client.DeductionReason.BusinessObject.DeductionReason;

	/// <summary>
	/// Контроллер акта списания.
	/// </summary>
	public class ActDeductionController : BaseObjectController
	{
		/// <summary>
		/// Read once from the DEDUCTION_REASON_REQUIRED system option and passed only to the
		/// Gardelia empty-reason checks in ValidateObject.
		/// </summary>
		private readonly bool _isReasonRequired;
		/// <summary>
		/// Kept in a field as well as registered as a feature, so that ValidateAndProc and the
		/// Reserve property can use the same instance.
		/// </summary>
		private readonly DocumentReserveFeature _reserve;

		private readonly ACT_DEDUCTION_BL _bl = new ACT_DEDUCTION_BL();
	    /// <summary>
	    /// Parsed from the XML in the ACT_DEDU_VALID_CTRL option; ValidateObject uses it only for
	    /// the destruction checks.
	    /// </summary>
	    private readonly ActDeductionValidationSettings validationSettings;


	    /// <summary>
	    /// The options are read before the reserve feature is registered, so all three features are
	    /// added by the time the constructor returns.
	    /// </summary>
	    public ActDeductionController(IGridController gridController) : base(gridController)
		{
			AddFeature(new OptimisticLockDocumentFeature());
			AddFeature(new DeductionStoreReminderFeature());
			_reserve = new DocumentReserveFeature();
			_isReasonRequired = Utils.GetBool(SysOption.GetValue("DEDUCTION_REASON_REQUIRED"));
            validationSettings = ActDeductionValidationSettings.FromXml(SysOption.GetValue("ACT_DEDU_VALID_CTRL"));
			AddFeature(_reserve);
		}

		public DocumentReserveFeature Reserve {
			get { return _reserve; }
		}

		public override BaseForm EditForm
		{
			get { return new ActDeductionForm(); }
		}

		public override bool CanNavigate
		{
			get { return true; }
		}

		public override bool Lockable
		{
			get { return true; }
		}

		public override string LockResourceCode
		{
			get { return "ACT_DEDUCTION"; }
		}

		/// <summary>
		/// Only a document still in state "SAVE" with no external store lock can be edited. A
		/// document in any other state, or one locked by an external store, is read-only.
		/// </summary>
		public override bool CanModifyObject(IBusinessObject editObject)
		{
			var obj = (ACT_DEDUCTION)editObject;

			return obj.DOCUMENT_STATE == "SAVE" && !obj.EXTERNAL_STORE_LOCK;
		}

		/// <summary>
		/// INSERT passes Guid.Empty, so no existing row is read. COPY passes the source row's guid
		/// with the copy flag set, and UPDATE passes the row's guid with the flag cleared.
		/// </summary>
		public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
		{
			var editGuid = (editMode == EEditMode.INSERT)?Guid.Empty:dataRowItem.Guid;
			bool copy = editMode == EEditMode.COPY;
			return _bl.Load(editGuid, copy);
		}

		public void Proc(DataRowItem item)
		{
			// RefreshGrid runs after the locked operation even when validation or unloading made
			// ValidateAndProc return early.
			LockableObjectOperation(ValidateAndProc, item);
            RefreshGrid(item);
		}

        #region Validation

        private void ValidateAndProc(DataRowItem item)
        {
            // The document is reloaded through the business layer instead of taken from the grid
            // row, so validation checks the stored document.
            var obj = _bl.Load(item.Guid, false);
            // Reserve state is loaded before any check, so the checks and the later reserve
            // clearing work on the same document.
            _reserve.LoadComplete(obj, false, EEditMode.UPDATE);
            // The reason is fetched once and shared by the object-level checks and the row-level
            // ValidateItem hook.
            var reason = new DeductionReasonBl().Get((int) obj.ID_DEDUCTION_REASON);
            // The row hook is bound with processing set to true, so the KIZ row check adds an
            // error rather than a warning.
            obj.ValidateItem = (sender, y) => ValidateItem(sender, obj, reason, true, y);

            if (!ValidateObject(obj, reason, true))
            {
                return;
            }

            // Unloading from the robot runs only after validation passes. If it fails, the
            // document is left unprocessed and its reserve is not touched.
            var unloadFunctor = new ActDeductionUnloadFunctor();
            if (!unloadFunctor.UnloadFromRobot(obj, false))
            {
                return;
            }
            
            // Order matters here: the document is processed first, then its reserve is cleared by
            // its global id, then its unloaded items are cleared.
            _bl.Proc(item);
            new DocumentReserve().ClearCurrentReserve(obj.ID_ACT_DEDUCTION_GLOBAL);
            _bl.ClearUnloadItems(obj.Items, obj);
        }

	    public override void Save(IBusinessObject item)
	    {
	        _bl.Save((ACT_DEDUCTION) item);
	    }
        #endregion


        public void UnProc(DataRowItem item)
        {
            LockableObjectOperation(UnProcAndActualReserve, item);
            RefreshGrid(item);
        }

        private void UnProcAndActualReserve(DataRowItem item)
        {
            // Loading in UPDATE mode uses the row's guid with the copy flag cleared.
            var obj = ((ACT_DEDUCTION) Load(item, EEditMode.UPDATE));

            if (!ValidateUnprocObject(obj))
            {
                return;
            }

            // The reserve is recomputed only after the unprocess succeeds. If the unprocess
            // validation fails, nothing changes.
            _bl.UnProc(item);

            new DocumentReserve().ActualCurrentReserve(obj);
        }

		public void Delete(DataRowItem item)
		{
			LockableObjectOperation(DeleteAndClearReserve, item);
            RefreshGrid(item);
		}

	    private void DeleteAndClearReserve(DataRowItem item)
	    {
	        // The reserve is cleared by the grid row's guid after the delete, without reloading
	        // the document.
	        _bl.Delete(item);
	        new DocumentReserve().ClearCurrentReserve(item.Guid);
	    }

		public void Restore(DataRowItem item)
		{
			LockableObjectOperation(RestoreAndActualReserve, item);
		    RefreshGrid(item);
		}

	    private void RestoreAndActualReserve(DataRowItem item)
	    {
            // The document is restored first and then reloaded, so the reserve is computed from
            // its restored contents.
            _bl.Restore(item);

            var obj = ((ACT_DEDUCTION)Load(item, EEditMode.UPDATE));
            new DocumentReserve().ActualCurrentReserve(obj);
        }

	    public List<ACT_DEDUCTION_ITEM> LoadItems(List<Template> template)
        {
            return _bl.LoadItems(template);
        }

	    /// <summary>
	    /// Dispatches on the validation level, and any level other than Field or Row passes. Every
	    /// branch returns true, so problems reach the caller only through the errors added to e.
	    /// </summary>
	    public bool ValidateItem(object sender, ACT_DEDUCTION obj, DeductionReason reason, bool processing,
	        ValidationArgs e)
	    {
            var item = (ACT_DEDUCTION_ITEM)e.Item;

            switch (e.Level)
	        {
                case ValidationLevel.Field:
	                return ValidateItemField(sender, obj, item, reason, processing, e);
                case ValidationLevel.Row:
	                return ValidateItemRow(sender, obj, item, reason, processing, e);
	            default:
	                return true;
	        }
	    }

	    private bool ValidateItemField(object sender, ACT_DEDUCTION obj, ACT_DEDUCTION_ITEM item,
	        DeductionReason reason, bool processing, ValidationArgs e)
	    {
	        switch (e.FieldName)
	        {
	            // A quantity change triggers three checks: the lot's remains, the quantity itself,
	            // and whether it fits a weighed item.
	            case "QUANTITY":
                    e.AddError(new InvalidLotRemainsValidationError(obj, item));
                    e.AddError(new InvalidQuantityValidationError(item));
                    e.AddError(new InvalidWeightQuantityValidationError(item.QUANTITY, item.IS_WEIGHT));
	                return true;
                case "LOT_MNEMOCODE":
		            e.AddError(new InvalidLotDocDateValidationError(obj.DATE, item.LOT_DOC_DATE));
                    return true;
                case "GOODS":
                    // Re-checks goods duplication against the whole document each time the goods
                    // field changes.
                    e.AddError(new DuplicateGoodsValidationError(obj, item));
	                return true;
                case "GOODS_KIND_NAME":
                    e.AddError(new InvalidGoodsKindValidationError(item, reason));
                    return true;
	        }
            return true;
        }

	    private bool ValidateItemRow(object sender, ACT_DEDUCTION obj, ACT_DEDUCTION_ITEM item,
	        DeductionReason reason, bool processing, ValidationArgs e)
	    {
            // Row-level checks run on the whole row, not on a single field.
            e.AddError(new InvalidLotStoreValidationError(obj, item));
            e.AddError(new BalanceOffBalanceValidationError(EBalanceOffBalanceDocument.ACT_DEDUCTION, obj.Items, item));
            // The processing flag chooses between error and warning. For example, the edit form
            // might pass false so a bad KIZ only warns, while processing passes true and blocks.
            e.AddError(processing ? (ValidationError)new InvalidActDeductionItemKizValidationError(obj, item) : (ValidationError)new InvalidActDeductionItemKizValidationWarning(obj, item));
            return true;
        }

        public bool ValidateObject(ACT_DEDUCTION obj, DeductionReason reason, bool processing)
        {
            var args = new ValidationArgs(obj);

            // These four checks run in both modes. Only the destruction check swaps its error for
            // a warning when not processing.
            args.AddError(new InvalidDocDateValidationError(obj));
            args.AddError(new InvalidStoreValidationError(obj));
            args.AddError(new InvalidItemsValidationError(obj));
            args.AddError(processing
                ? (ValidationError) new InvalidDestructionValidationError(obj, validationSettings)
                : new InvalidDestructionValidationWarning(obj, validationSettings));

            // The order number and order date checks are added only when the Glory module is
            // licensed.
            if (LicenseChecker.TryModuleLicensed(LicensedModules.Glory))
            {
                args.AddError(new OrderNumberRequiredValidationError(obj));
                args.AddError(new OrderDateRequiredValidationError(obj));
            }

            args.AddError(new InvalidDeductionReasonValidationError(obj, reason));
            // When processing, the reason-related checks are errors that block. Otherwise the same
            // checks are added as warnings.
            if(processing)
            {
                args.AddError(new KizzedGoodsWithNoReasonValidationError(obj, reason));
                args.AddError(new GardeliaEmptyDeductionReasonValidationError(reason, _isReasonRequired));
                args.AddError(new DisassemblingActDeductionItemKizValidationError(obj, reason));
            }
            else
            {
                args.AddError(new KizzedGoodsWithNoReasonValidationWarning(obj, reason));
                args.AddError(new GardeliaEmptyDeductionReasonValidationWarning(reason, _isReasonRequired));
                args.AddError(new DisassemblingActDeductionItemKizValidationWarning(obj, reason));
            }
            
            // The KPP check for KIZ goods is added as an error in both modes.
            args.AddError(new KizzedGoodsWithNoUlKppValidationError(obj));

            // Summary warnings from the items are collected in a separate argument set. Both sets
            // are then passed to ContinueWithWarningsAndBreakOnErrors, whose result decides
            // whether the caller goes on.
            var itemArgs = new ValidationArgs(obj);
            ValidationUtils.GetValidationItemSummaryWarnings(itemArgs, obj.Items);

            return ValidationUtils.ContinueWithWarningsAndBreakOnErrors(args, itemArgs);
        }

        public bool ValidateUnprocObject(ACT_DEDUCTION obj)
        {
            var args = new ValidationArgs(obj);

            // Unprocessing has one document check plus the same item summary used by
            // ValidateObject.
            args.AddError(new UnprocessValidationError(obj));

            var itemArgs = new ValidationArgs(obj);
            ValidationUtils.GetValidationItemSummaryWarnings(itemArgs, obj.Items);

            return ValidationUtils.ContinueWithWarningsAndBreakOnErrors(args, itemArgs);
        }

        /// <summary>
        /// Returns true when there is no reason or when the reason code is DISASSEMBLING. Otherwise
        /// it returns false as soon as any KIZ item holds a fraction with NUMERATOR below
        /// DENOMINATOR, and non-KIZ items are skipped. For example, a KIZ of 1/2 under another
        /// reason gives false, while 2/2 gives true.
        /// </summary>
        public static bool DisassemblingReason(ACT_DEDUCTION obj, DeductionReason reason)
	    {
	        if (reason == null)
	        {
	            return true;
	        }

	        if (reason.Code == (int)DeductionReasonType.DISASSEMBLING)
	        {
	            return true;
	        }
	        
            foreach (var item in obj.Items)
            {
                if (!item.IS_KIZ)
                {
                    continue;
                }

                foreach (var kiz in item.Kiz)
                {
                    if (kiz.NUMERATOR < kiz.DENOMINATOR)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Supplies the store reminder with document type id 20, the mnemocode "DEDUCTION" and
        /// read/write access to the act's ID_STORE.
        /// </summary>
        private sealed class DeductionStoreReminderFeature : StoreReminderFeature
        {
            protected override int DocumentTypeId
            {
                get { return 20; }
            }

            protected override String Mnemocode
            {
                get { return "DEDUCTION"; }
            }

            /// <summary>
            /// storeTypeCheckMode is ignored, so every mode reads and writes the same ID_STORE.
            /// </summary>
            protected override long GetStore(object editObject, int storeTypeCheckMode)
            {
                return ((ACT_DEDUCTION) editObject).ID_STORE;
            }

            protected override void SetStore(object editObject, int storeTypeCheckMode, long idStore)
            {
                ((ACT_DEDUCTION) editObject).ID_STORE = idStore;
            }
        }
    }
}

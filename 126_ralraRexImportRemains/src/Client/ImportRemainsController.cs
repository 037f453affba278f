/*
 * Loads and saves import-remains documents through IMPORT_REMAINS_BL, validates them, and runs
 * process, unprocess, delete and restore inside the base class's lockable operation. The
 * constructor fixes per-instance settings (the VAT-change restriction and the mandatory-supplier
 * flag), registers an optimistic-lock feature and a store feature, and builds the register-price
 * cache and supplier-data validator used during item validation. Processing reloads the document
 * by guid and validates it strictly before calling the business layer. Item validation otherwise
 * runs with OnlyWarn set. Saving runs on a background progress dialog and rethrows a worker error
 * as OperationCanceledException.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.CommonEx.Validation;
using ralraRex.Dictionary.Client.Goods.Validation;
using ralraRex.Dictionary.Client.StorePlace;
using ralraRex.MetaData.Cache;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.Dictionary.Client.Goods;

using ralraRex.Dictionary.BusinessObjects;
using ralraRex.ImportRemains.Client.Client.Validation;
using ralraRex.ImportRemains.Server;
using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.Pricing.Compilation;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.Pricing.Server;
using ralraRex.CommonEx.Controls;
using ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.Contracts.Client.Contract;
using ralraRex.Contracts.Client.GosContract.Client;
using ralraRex.SupplierDataCheck;
using ralraRex.SupplierDataCheck.SupplierDataCheck;

namespace ralraRex.ImportRemains.Client
{
    public class ImportRemainsController : BaseObjectController
    {
        /// <summary>
        /// Fixed at construction from ImportRemainsSecurity for the grid passed in, and exposed
        /// through DisableVATChange.
        /// </summary>
        private readonly bool _disableVatChange;
        private readonly bool _mandatory;
        private readonly IMPORT_REMAINS_BL _bl = new IMPORT_REMAINS_BL();
        GosContractDocValidator gosContractDocValidator = new GosContractDocValidator();
        /// <summary>
        /// Null until first read. The property then loads the system option once and reuses it, so
        /// a later change to the option is seen only by newly created controllers.
        /// </summary>
        private bool? mIsDISABLE_INVOICE_GOV_CONTRACT_VALIDATION;
        private bool IsDISABLE_INVOICE_GOV_CONTRACT_VALIDATION
        {
            get
            {
                if (!mIsDISABLE_INVOICE_GOV_CONTRACT_VALIDATION.HasValue)
                {
                    mIsDISABLE_INVOICE_GOV_CONTRACT_VALIDATION = SysOptionCached.GetBool("DISABLE_INVOICE_GOV_CONTRACT_VALIDATION");
                }
                return mIsDISABLE_INVOICE_GOV_CONTRACT_VALIDATION.Value;
            }
        }
        private readonly RegisterPriceCache _registerPriceCache;

		private readonly SupplierDataCheck.Interfaces.ISupplierDataValidator _supplierDataValidator;

        /// <summary>
        /// StoreReminderFeature
        /// </summary>
        private class ImportRemainsStoreReminerFeature : StoreReminderFeature
        {

            /// <summary>
            /// The store lives on the document header; storeTypeCheckMode is ignored, so every mode
            /// reads and writes ID_STORE.
            /// </summary>
            protected override long GetStore(object editObject, int storeTypeCheckMode)
            {
                return ((IMPORT_REMAINS)editObject).ID_STORE;
            }

            /// <summary>
            /// Setting the store also replaces the pricing model with the one cached for that
            /// store, which keeps the two header fields consistent.
            /// </summary>
            protected override void SetStore(object editObject, int storeTypeCheckMode, long idStore)
            {
                ((IMPORT_REMAINS)editObject).ID_STORE = idStore;
                ((IMPORT_REMAINS)editObject).ID_PRICING_PRICING_MODEL = CachedPricing.GetModelIdByStoreId(idStore);
            }

            protected override int DocumentTypeId
            {
				// This is the same value that StoreMovementAction passes as @ID_TABLE.
				get { return 30; }
            }

            protected override string Mnemocode
            {
                get { return "IMPORT_REMAINS"; }
            }
        }

        /// <summary>
        /// Used by the state-changing grid actions, which work from a document guid alone.
        /// </summary>
        public ImportRemainsController()
            : this(null)
        {
        }
        public ImportRemainsController(IGridController controller)
            : base(controller)
        {
            _disableVatChange = ImportRemainsSecurity.DisableVATChange(controller);
            // True only when the option's text equals that exact word. The flag is later handed to
            // the incoming-bill check in ValidateItem.
            _mandatory=(SysOption.GetValue("SUPPLIER_AND_INVOICES_ARE_MANDATORY") == "Да");
            AddFeature(new OptimisticLockDocumentFeature());
            AddFeature(new ImportRemainsStoreReminerFeature());
            _registerPriceCache = new RegisterPriceCache();
            // Pricing parameter types and supplier-check settings are loaded on every
            // construction, so each grid action that creates a controller pays this cost.
            var storePricingParameters = new PRICING_CONDITION_PARAM_BL().LoadParameterTypes();
            var expressionFactory = new SettingsExpressionFactory(storePricingParameters, new CachedHierarchicalTableProvider());
            var settings = new SupplierDataCheck.SupplierDataCheck.SupplierDataChecks_BL().LoadSupplierChecks();
			_supplierDataValidator = SupplierDataCheckController.CreateValidator(expressionFactory, settings, new EntityCache());
        }

        public bool DisableVATChange
        {
            get { return _disableVatChange; }
        }

        public override bool CanNavigate
        {
            get { return true; }
        }

        public override BaseForm EditForm
        {
            get { return new FrmImportRemains(); }
        }

        public bool Mandatory
        {
            get { return this._mandatory; }
        }

        #region BaseObjectController
        public override string LockResourceCode
        {
            get { return "IMPORT_REMAINS"; }
        }

        public override bool Lockable
        {
            get { return true; }
        }

        public override bool CanModifyObject(IBusinessObject editObject)
        {
            IMPORT_REMAINS item = (IMPORT_REMAINS)editObject;
            // Only documents in SAVE state may be modified; every other state returns false.
            return item.DOCUMENT_STATE == "SAVE";
        }

        public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
        {

            // Example: Add asks for Guid.Empty whatever row is selected, so a null row is
            // acceptable. Edit and Copy use the row's guid.
            return Load(editMode == EEditMode.Add ? Guid.Empty : dataRowItem.Guid, editMode);
        }

        public IMPORT_REMAINS Load(Guid id_global, EEditMode editMode)
        {
            // The copy flag is true only in Copy mode; Add and Edit both pass false.
            return _bl.Load(id_global, editMode == EEditMode.Copy);
        }

        public override void Save(IBusinessObject item)
        {
            // Сохранение длинных документов может занимать много времени,
            // поэтому сохраняем документ в фоне, показывая окно прогресса

            using (var f = new ProgressDialog())
            {
                f.Init("Сохранение документа...", true, false);
                f.Maximum = 100;
                f.Minimum = 0;
                
                f.DoWork += (sender, e) =>
                {
                    var worker = (BackgroundWorker)sender;
                    // Runs on the worker thread. The worker is handed to the business layer
                    // together with the 0–100 range set above.
                    _bl.Save((IMPORT_REMAINS)item, worker);
                };
                f.ShowDialog();
                // The dialog has shown the error already; the save is then reported as not done.
                if (f.Error != null) throw new OperationCanceledException(f.Error.Message, f.Error);
            }
        }
        #endregion

        public void Proc(Guid idGlobal)
        {
            // Only the guid matters, because the delegate below reads nothing else from the item.
            DataRowItem item = new DataRowItem(0, idGlobal, string.Empty, string.Empty);
            LockableObjectOperation(delegate(DataRowItem i)
            {
                // Passing true sets OnlyWarn to false for item checks. On failure the delegate
                // returns without processing and without raising an exception.
                if (!ValidateObject(i, true))
                {
                    return;
                }
                _bl.Proc(i.Guid);
            }, item);
        }

        public bool ValidateObject(DataRowItem item, bool proc)
        {
            // The document is reloaded through the business layer by guid, so what gets validated
            // is the stored document.
            IMPORT_REMAINS importRemains = (IMPORT_REMAINS)Load(item, EEditMode.Edit);

            // The closure captures proc, so any item validation run on this document uses the
            // strictness the caller requested.
            importRemains.ValidateItem = delegate(object sender, ValidationArgs e)
            {
                ValidateItem(sender, importRemains, e, proc);
            };
            
            return ValidateObject(importRemains);
        }

        public IEnumerable<string> SuggestIssuedBy(string key, long id_goods)
        {
            return _bl.SuggestIssuedBy(key, id_goods);
        }

        public decimal GetRegisterPrice(IMPORT_REMAINS_ITEM item, IMPORT_REMAINS obj)
        {
            // The price date is RegisterPriceCache.Coalesce of the bill date, the incoming date
            // and the document date, in that order. ValidateItem's register-price check uses the
            // same date.
            return _registerPriceCache.GetDefaultPrice(RegisterPriceCache.Coalesce(item.INCOMING_BILL_DATE, item.INCOMING_DATE, obj.DOCUMENT_DATE), item.ID_GOODS);
        }

        #region Validation

        public void ValidateItem(object sender, IMPORT_REMAINS obj, ValidationArgs args, bool proc = false)
        {
            // Callers that omit proc get warnings only, while Proc passes true.
            args.OnlyWarn = !proc;
            IMPORT_REMAINS_ITEM item = (IMPORT_REMAINS_ITEM)args.Item;
            // Fetched before the switch because both the summary branch and the checks after the
            // switch use the item's contract document.
            ImportRemainsContractsDoc docContracts = obj.GetContractsDoc(item);

            switch (args.Level)
            {
                case ValidationLevel.Item:
                    // Each field check runs only when validation was triggered for that field.
                    // Quantity gets both a general check and a weight-based check.
                    if (args.FieldName == "QUANTITY")
                    {
                        args.AddError(new InvalidQuantityValidationError(item));
                        args.AddError(new InvalidWeightQuantityValidationError(item.QUANTITY, item.IS_WEIGHT));
                    }

                    if (args.FieldName == "RETAIL_PRICE_VAT")
                    {
                        args.AddError(new InvalidRetailPriceValidationError(item));
                    }

                    if (args.FieldName == "SUPPLIER_NAME")
                    {
                        args.AddError(new InvalidSupplierValidationError(item));
                    }

                    if (args.FieldName == "SCALING_RATIO_NAME")
                    {
                        args.AddError(new InvalidScalingRatioValidationError(item));
                    }

                    if (args.FieldName == "INCOMING_BILL_NUMBER")
                    {
                        args.AddError(new InvalidIncomingBillValidationError(item, _mandatory));
                    }

                    if (args.FieldName == "REGISTER_PRICE")
                    {
                        RegisterPriceCheck.AddErrors(args, _registerPriceCache, RegisterPriceCache.Coalesce(item.INCOMING_BILL_DATE, item.INCOMING_DATE, obj.DOCUMENT_DATE), item.ID_GOODS, item.REGISTER_PRICE);
                    }

                    break;

                case ValidationLevel.Summary:
                    args.AddError(new BalanceOffBalanceValidationError(EBalanceOffBalanceDocument.IMPORT_REMAINS, obj.Items, item));

                    args.AddError(new InvalidKizSerieValidationError(item));

                    // Запоминаем количество ошибок до проверок уровня документа,
                    // чтобы сохранить ошибки проверки контрактов

                    int itemErrorCount = args.Errors.Length;

                    // Contract results are cached on the contract document. When ValidationNeeded
                    // is set, the cache is cleared and rebuilt from the errors the check appends;
                    // otherwise the cached errors are replayed without rerunning the check.
                    // Example: with 2 errors already in args and 3 added by CheckDocContracts, the
                    // errors at indices 2 to 4 are copied.
                    if (docContracts.ValidationNeeded)
                    {
                        docContracts.Errors.Clear();
                        // Reset before checking, so later summary passes replay the cache until
                        // something sets the flag again.
                        docContracts.ValidationNeeded = false;
                        ContractsController.CheckDocContracts(docContracts, docContracts.Contract, args);
                        if (itemErrorCount < args.Errors.Length)
                        {
                            for (int e = itemErrorCount; e < args.Errors.Length; e++)
                            {
                                docContracts.Errors.Add(args.Errors[e]);
                            }
                        }
                    }
                    else
                    {
                        foreach (var error in docContracts.Errors)
                        {
                            args.AddError(error);
                        }
                    }

                    break;
            }
            // This check and the ones below run at every validation level, after the
            // level-specific checks.
            ContractsController.IsValidDocItem(docContracts, docContracts != null ? docContracts.Contract : null, args);

			_supplierDataValidator.Validate(new ImportRemainsSupplierDataCheckEnvironment(obj), new ImportRemainsSupplierDataCheckItem(item), args, SupplierDataCheckValidationState.GUI);

			// The option is read only once per controller through the cached property.
			if (!this.IsDISABLE_INVOICE_GOV_CONTRACT_VALIDATION)
			{
				gosContractDocValidator.ValidateItem(item.GosContract, null, args);
			}
        }

        /// <summary>
        /// Document-level errors and item summary warnings are collected in separate argument sets
        /// and judged together, and the method returns whatever ValidationUtils decides for both.
        /// </summary>
        public bool ValidateObject(IMPORT_REMAINS obj)
        {
            ValidationArgs args = new ValidationArgs(obj);
            args.AddError(new InvalidStoreValidationError(obj));
            args.AddError(new InvalidItemsValidationError(obj));

		    _supplierDataValidator.ValidateEnvironment(new ImportRemainsSupplierDataCheckEnvironment(obj), args, TypeSupplierDataCheck.ImportRemains);

            ValidationArgs summaryArgs = new ValidationArgs(obj);
			ValidationUtils.GetValidationItemSummaryWarnings(summaryArgs, obj.Items);

		    return ValidationUtils.ContinueWithWarningsAndBreakOnErrors(new[] { args, summaryArgs });
        }

        #endregion

        /// <summary>
        /// Unprocessing, deletion and restore use the same lockable operation as processing but
        /// skip validation.
        /// </summary>
        public void UnProc(Guid idGlobal)
        {
            DataRowItem item = new DataRowItem(0, idGlobal, string.Empty, string.Empty);
            LockableObjectOperation(delegate(DataRowItem i)
            {
                _bl.UnProc(i.Guid);
            }, item);
        }

        public void Del(Guid idGlobal)
        {
            DataRowItem item = new DataRowItem(0, idGlobal, string.Empty, string.Empty);
            LockableObjectOperation(delegate(DataRowItem i)
            {
                _bl.Delete(i.Guid);
            }, item);
        }

        public void Restore(Guid idGlobal)
        {
            DataRowItem item = new DataRowItem(0, idGlobal, string.Empty, string.Empty);
            LockableObjectOperation(delegate(DataRowItem i)
            {
                _bl.Restore(i.Guid);
            }, item);
        }

        public void RefreshItemsStorePlace(List<IMPORT_REMAINS_ITEM> items, long idContractor)
        {
            // Items are cast to IStorePlaceItem so the shared store-place logic can refresh them
            // for the given contractor.
            Store_Place_BL.RefreshItemsStorePlaces(items.ConvertAll(i => (IStorePlaceItem)i), idContractor);
        }
    }
}

/*
 * Backs the inventory document screen: documents are loaded, saved, deleted, restored, processed
 * and unprocessed through one business-logic instance, and the delete, restore, process and
 * unprocess calls go through LockableObjectOperation. The constructor builds a register price
 * cache and a supplier data validator. Price lookup and item validation share the cache, and
 * header and item validation share the validator. Processing runs ValidateObject first and calls
 * Proc only when it returns true. Loading a document by row for validation attaches ValidateItem
 * as its item callback, so field and row checks can see the header.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.CommonEx.Controls;
using ralraRex.CommonEx.Validation;
using ralraRex.Inventory.Client.InventoryVed.New.BusinessObject;
using ralraRex.Inventory.Client.InventoryVed.New.Client.Validation;
using ralraRex.Inventory.Client.InventoryVed.New.Server;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.CommonEx;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.SupplierDataCheck;
using ralraRex.SupplierDataCheck.Interfaces;
using ralraRex.SupplierDataCheck.Models;
using ralraRex.SupplierDataCheck.SupplierDataCheck;
using ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Client.Goods.Validation;
using ralraRex.Dictionary.Client.StorePlace;

namespace ralraRex.Inventory.Client.InventoryVed.New.Client
{
    public class InventoryController : BaseObjectController
    {
        /// <summary>
        /// Server-side logic that every load, save, lifecycle and lookup call in this controller
        /// delegates to.
        /// </summary>
        private readonly INVENTORY_VED_BL _invBl;
        /// <summary>
        /// Shared by GetRegisterPrice and the REGISTER_PRICE field check, so the shown price and
        /// the validated price come from the same source.
        /// </summary>
        private readonly RegisterPriceCache _registerPriceCache;
        private readonly ISupplierDataValidator _supplierDataValidator;

        /// <summary>
        /// Passes a null grid controller to the base constructor.
        /// </summary>
        public InventoryController()
            : this(null)
        { }

        public InventoryController(IGridController gridController)
            : base(gridController)
        {
            _invBl = new INVENTORY_VED_BL();
            AddFeature(new OptimisticLockDocumentFeature());

            // Created before the validator so it is ready for any price lookup or price check.
            _registerPriceCache = new RegisterPriceCache();

            // Supplier checks and pricing parameter types are loaded once, at construction, so
            // this controller instance keeps using whatever was loaded here.
            var checks = new SupplierDataChecks_BL().LoadSupplierChecks();
            var mdParameterTypes = new ralraRex.Pricing.Server.PRICING_CONDITION_PARAM_BL().LoadParameterTypes();
            var expressionFactory = new SettingsExpressionFactory(mdParameterTypes, new CachedHierarchicalTableProvider());
            _supplierDataValidator = SupplierDataCheckController.CreateValidator(expressionFactory, checks, new EntityCache());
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
            get { return "INVENTORY_VED"; }
        }

        public override BaseForm EditForm
        {
            get { return new InventoryVedForm(); }
        }

        public decimal GetRegisterPrice(INVENTORY_VED_ITEM item, INVENTORY_VED obj)
        {
            // The price date is built by RegisterPriceCache.Coalesce from the incoming bill date,
            // the incoming date and the document date, passed in that order. ValidateItem uses the
            // same arguments for its price check.
            return _registerPriceCache.GetDefaultPrice(RegisterPriceCache.Coalesce(item.INCOMING_BILL_DATE, item.INCOMING_DATE, obj.DOC_DATE), item.ID_GOODS);
        }

        public override bool CanModifyObject(IBusinessObject editObject)
        {
            var invVed = ((INVENTORY_VED)editObject);
            // Only documents whose state is exactly "SAVE" are editable. The cast throws if a
            // different business object is passed.
            return invVed.DOC_STATE == "SAVE";
        }

        public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
        {
            // In Add mode, or when there is no row, the id is Guid.Empty. A new document is loaded
            // with that empty id, while any other mode without an id returns null instead of an
            // object.
            var id = dataRowItem != null && editMode != EEditMode.Add
                        ? dataRowItem.Guid
                        : Guid.Empty;
            if (id == Guid.Empty && editMode != EEditMode.Add)
                return null;

            // The second argument is true only in Copy mode, so the business logic can load the
            // source document as a copy.
            var obj = _invBl.Load(id, editMode == EEditMode.Copy);
            return obj;
        }

        public IEnumerable<string> SuggestGtd(string key, long idGoods)
        {
            return _invBl.SuggestGtd(key, idGoods);
        }

        public override void Save(IBusinessObject item)
        {
            // The save runs on the dialog's background worker, which is passed to the business
            // logic so it can report progress on the 0–100 scale.
            using (var dlg = new ProgressDialog())
            {
                Exception saveException = null;

                dlg.Init("Сохранение документа...", true, false);
                dlg.Maximum = 100;
                dlg.Minimum = 0;
                dlg.DoWork += (sender, e) =>
                {
                    var worker = (System.ComponentModel.BackgroundWorker)sender;

                    try
                    {
                        _invBl.Save((INVENTORY_VED)item, worker);
                    }
                    catch (Exception exc)
                    {
                        // An exception thrown inside DoWork would not reach this method's caller,
                        // so it is captured here and rethrown after ShowDialog returns.
                        saveException = exc;
                    }
                };

                dlg.ShowDialog();

                if (saveException != null)
                    throw saveException;
            }
        }

        public void Delete(DataRowItem item)
        {
            LockableObjectOperation(_invBl.Delete, item);
        }

        public void Restore(DataRowItem item)
        {
            LockableObjectOperation(_invBl.Restore, item);
        }

        public void Proc(DataRowItem item)
        {
            // Processing is skipped without error when ValidateObject returns false, so Proc only
            // sees documents that passed header and item validation.
            LockableObjectOperation(i =>
                                        {
                                            if (!ValidateObject(i))
                                                return;
                                            _invBl.Proc(i);
                                        }, item);
        }

        public void UnProc(DataRowItem item)
        {
            LockableObjectOperation(_invBl.Unproc, item);
        }

        public List<INVENTORY_VED_ITEM> LoadItems(List<Template> template)
        {
            return _invBl.LoadItems(template);
        }

        public List<INVENTORY_VED_ITEM> LoadItemsTCD(List<Template> template)
        {
            return _invBl.LoadItemsTCD(template);
        }

        public DataTable GetEsValues(Guid id, long id_store, bool isChecked)
        {
            return _invBl.GetEsValues(id, id_store, isChecked);
        }

        public void CreateGoodsByEs(Guid[] guids)
        {
            _invBl.CreateGoodsByEs(guids);
        }

        public void InitCodeSTUAndBarcode(List<INVENTORY_VED_ITEM> list)
        {
            _invBl.InitCodeSTUAndBarcode(list);
        }

        /// <summary>
        /// Only ID_GOODS is filled in, and every other field keeps its default.
        /// </summary>
        public INVENTORY_VED_ITEM GoodsConvertRow(DataRow row)
        {
            return new INVENTORY_VED_ITEM
            {
                ID_GOODS = row.GetLong("ID_GOODS")
            };
        }

        /// <summary>
        /// Only ID_LOT_GLOBAL is filled in, and every other field keeps its default.
        /// </summary>
        public INVENTORY_VED_ITEM LotConvertRow(DataRow row)
        {
            return new INVENTORY_VED_ITEM
            {
                ID_LOT_GLOBAL = row.GetGuid("ID_LOT_GLOBAL")
            };
        }

        public void RefreshItemsStorePlace(List<INVENTORY_VED_ITEM> items, long idContractor)
        {
            // Each item is cast to IStorePlaceItem so the shared store-place logic can refresh the
            // items for the given contractor.
            Store_Place_BL.RefreshItemsStorePlaces(items.ConvertAll(item => (IStorePlaceItem)item), idContractor);
        }

        public bool ValidateObject(INVENTORY_VED obj)
        {
            // Header errors for store, items and employee are collected here. Supplier environment
            // checks are added to the same args, so both kinds of problem are judged together.
            var headerValidationArgs = new ValidationArgs(obj);
            headerValidationArgs.AddError(new InvalidStoreValidationError(obj));
            headerValidationArgs.AddError(new InvalidItemsValidationError(obj));
            headerValidationArgs.AddError(new InvalidEmployeeValidationError(obj));

            _supplierDataValidator.ValidateEnvironment(new InventoryVedSupplierDataCheckEnvironment(obj), headerValidationArgs, TypeSupplierDataCheck.INVENTORY_VED);

            // Item summary warnings are kept in separate args, and
            // ContinueWithWarningsAndBreakOnErrors combines both sets into the final true or
            // false.
            var validationArgs = new ValidationArgs(obj);
            validationArgs.GetValidationItemSummaryWarnings(obj.ITEMS);
            return ValidationUtils.ContinueWithWarningsAndBreakOnErrors(headerValidationArgs, validationArgs);
        }

        public bool ValidateObject(DataRowItem item)
        {
            // The document is reloaded by the row's Guid rather than taken from an open form, so
            // what gets validated is the stored version.
            var obj = _invBl.Load(item.Guid, false);
            // The callback captures obj, so ValidateItem gets the header (doc date, ITEMS) along
            // with each item.
            obj.ValidateItem = (sender, args) => ValidateItem(sender, obj, args);

            return ValidateObject(obj);
        }

        public void ValidateItem(object sender, INVENTORY_VED obj, ValidationArgs args)
        {
            var item = (INVENTORY_VED_ITEM)args.Item;

            // FIELD level checks only the field that changed, and ROW level runs whole-row checks
            // such as lot store, balance and KIZ.
            switch (args.Level)
            {
                case ValidationLevel.FIELD:
                    if (args.FieldName == "QUANTITY")
                    {
                        args.AddError(new InvalidWeightQuantityValidationError(item.QUANTITY, item.IS_WEIGHT));
                    }
                    if (args.FieldName == "ID_SCALING_RATIO")
                    {
                        args.AddError(new InvalidScalingRatioValidationError(item));
                    }
                    if (args.FieldName == "ID_SUPPLIER")
                    {
                        args.AddError(new InvalidSupplierValidationError(item));
                    }
                    if (args.FieldName == "STORE_PLACE_NAME")
                    {
                        args.AddError(new InvalidStorePlaceValidationError(obj, item));
                        args.AddError(new InvalidStorePlaceNewValidationError(obj, item));
                    }
                    if (args.FieldName == "LOT_DOC_DATE")
                    {
                        args.AddError(new InvalidLotDocDateValidationError(obj.DOC_DATE, item.LOT_DOC_DATE));
                    }
                    if (args.FieldName == "REGISTER_PRICE")
                    {
                        // The register price is checked only for items with no global lot. Items
                        // tied to an existing lot skip this check.
                        if (item.ID_LOT_GLOBAL == Guid.Empty)
                        {
                            RegisterPriceCheck.AddErrors(args, _registerPriceCache, RegisterPriceCache.Coalesce(item.INCOMING_BILL_DATE, item.INCOMING_DATE, obj.DOC_DATE),
                                                         item.ID_GOODS, item.REGISTER_PRICE);
                        }
                    }

                    break;
                case ValidationLevel.ROW:
                    args.AddError(new InvalidLotStoreValidationError(obj, item));
                    args.AddError(new BalanceOffBalanceValidationError(EBalanceOffBalanceDocument.INVENTORY_VED, obj.ITEMS, item));
                    args.AddError(new InvalidInventoryVedItemKizValidationError(obj, item));
                    args.AddError(new InvalidInventoryVedItemKizValidationWarning(obj, item));
                    break;
            }

            // Supplier property checks run after the switch on every call, whatever the level,
            // including levels the switch does not handle.
            _supplierDataValidator.Validate(new InventoryVedSupplierDataCheckEnvironment(obj), new InventoryVedSupplierDataCheckItem(item), args, SupplierDataCheckValidationState.PROPERTIES);
        }
    }
}

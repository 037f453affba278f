/*
 * Validates an outgoing invoice and its items. The constructor builds one supplier-data validator
 * over an entity cache that is shared with every EnvironmentDocumentDetails created here.
 * CheckInvoiceOutItem is a per-item handler that receives ValidationArgs at Item or Document
 * level. CheckInvoiceOut runs the document checks, gathers item summary warnings and returns the
 * verdict of ContinueWithWarningsAndBreakOnErrors. The two request-operational methods run
 * narrower checks in the same way. The contract, the request, two system options and the license
 * flag are loaded lazily or once and kept on the instance, so one context serves one invoice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.CommonEx.Validation;
using ralraRex.Contracts.BusinessObjects;
using ralraRex.Contracts.Client.Contract;
using ralraRex.Contracts.Client.GosContract.Server;
using ralraRex.Contracts.Server;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Client.Goods.Validation;
using ralraRex.InvoiceOut.Validation;
using ralraRex.MetaData.Cache;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Extensions;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.Pricing.Server;
using ralraRex.Request.BusinessObjects;
using ralraRex.Request.Client;
using ralraRex.Request.Server;
using ralraRex.StockRobot;
using ralraRex.SupplierDataCheck.Interfaces;
using ralraRex.SupplierDataCheck.Models;
using ralraRex.SupplierDataCheck.SupplierDataCheck;
using ralraRex.Dictionary.Client;
using ralraRex.SupplierDataCheck;
using ralraRex.MetaData;
using ralraRex.BusinessObjects;
using ralraRex.Client.Core;
using SupplierDataCheckLogic = ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic;

namespace ralraRex.InvoiceOut
{
    /// <summary>
    /// Once read, the option flags stay cached on the instance, so a new context is needed to see
    /// option changes made after the first read.
    /// </summary>
    internal class InvoiceOutProcContext
    {
        private readonly INVOICE_OUT _invoiceOut;

        /// <summary>
        /// Read once in the constructor. When it is false, GetGoodsDefectWarnSettings returns null
        /// and every goods-defect check in this class is skipped.
        /// </summary>
        private readonly bool _isGoodsDefectLicensed;

        private readonly ISupplierDataValidator _supplierDataValidator;
        /// <summary>
        /// The same cache is passed to the validator and to each EnvironmentDocumentDetails built
        /// below, so all of them work against one cache.
        /// </summary>
        private readonly IEntityCache _entityCache;

        private CONTRACTS_WITH_GOODS _contract;
        private REQUEST _request;

        private bool? _allowSubEmptyBestBefore;
        private bool? _allowSubExpired;

        /// <summary>
        /// Pricing parameter types and supplier checks are loaded here, so every new context
        /// repeats those loads.
        /// </summary>
        public InvoiceOutProcContext(INVOICE_OUT obj)
        {
            _invoiceOut = obj;
            _isGoodsDefectLicensed = LicenseChecker.TryModuleLicensed(LicensedModules.GoodsDefect);

            var parameters = new PRICING_CONDITION_PARAM_BL().LoadParameterTypes();
            var expressionFactory = new SettingsExpressionFactory(parameters, new CachedHierarchicalTableProvider());

            var supplierChecks = new SupplierDataChecks_BL().LoadSupplierChecks();
            _entityCache = new EntityCache();

            _supplierDataValidator = SupplierDataCheckController.CreateValidator(expressionFactory, supplierChecks, _entityCache);
        }

        /// <summary>
        /// Returns null when the invoice has no contract (Guid.Empty). Otherwise the loaded
        /// contract is kept and reloaded only when its ID differs from the invoice's. For example,
        /// if ID_CONTRACTS_GLOBAL changes from A to B, the next read loads B.
        /// </summary>
        private CONTRACTS_WITH_GOODS Contract
        {
            get
            {
                if (_invoiceOut.ID_CONTRACTS_GLOBAL == Guid.Empty)
                {
                    return null;
                }
                if ((_contract == null) || (_contract.ID_CONTRACTS_GLOBAL != _invoiceOut.ID_CONTRACTS_GLOBAL))
                {
                    _contract = new CONTRACTS_BL().LoadWithGoods(_invoiceOut.ID_CONTRACTS_GLOBAL);
                }
                return _contract;
            }
        }

        /// <summary>
        /// Uses the same caching rule as Contract, keyed on ID_REQUEST; a new
        /// RequestObjectController is created for each reload.
        /// </summary>
        private REQUEST Request
        {
            get
            {
                if (_invoiceOut.ID_REQUEST == Guid.Empty)
                {
                    return null;
                }
                if ((_request == null) || (_request.ID_REQUEST != _invoiceOut.ID_REQUEST))
                {
                    _request = new RequestObjectController(null).Get(_invoiceOut.ID_REQUEST);
                }
                return _request;
            }
        }

        /// <summary>
        /// Read from the system option on first access and kept in the nullable field; later
        /// changes to the option are not seen by this instance.
        /// </summary>
        private bool AllowSubExpired
        {
            get
            {
                if (_allowSubExpired == null)
                {
                    _allowSubExpired = SysOption.GetValue("ALLOW_SUB_EXPIRED").GetBool();
                }
                return _allowSubExpired.Value;
            }
        }

        /// <summary>
        /// Cached the same way as AllowSubExpired, and read only when a BEST_BEFORE check needs it.
        /// </summary>
        private bool AllowSubEmptyBestBefore
        {
            get
            {
                if (_allowSubEmptyBestBefore == null)
                {
                    _allowSubEmptyBestBefore = SysOption.GetValue("ALLOW_SUB_EMPTY_BEST_BEFORE").GetBool();
                }
                return _allowSubEmptyBestBefore.Value;
            }
        }

        /// <summary>
        /// Returns null when the module is unlicensed or the FALSIFICATION option is null or empty;
        /// otherwise the XML text is parsed anew on every call.
        /// </summary>
        private SysOptionGoodsWarnDefect GetGoodsDefectWarnSettings()
        {
            SysOptionGoodsWarnDefect goodsDefectWarnSettings = null;
            if (_isGoodsDefectLicensed)
            {
                var cachedValue = SysOptionCached.GetValue("FALSIFICATION");
                if (!String.IsNullOrEmpty(cachedValue))
                {
                    goodsDefectWarnSettings = ralraRex.MetaData.Core.Utils.FromXml<SysOptionGoodsWarnDefect>(cachedValue);
                }
            }
            return goodsDefectWarnSettings;
        }

        public void CheckInvoiceOutItem(object sender, ValidationArgs args)
        {
            // The cast throws if args.Item is not an INVOICE_OUT_ITEM, so this handler only fits
            // item validation of this document; sender is not used.
            var item = (INVOICE_OUT_ITEM)args.Item;
            switch (args.Level)
            {
                case ValidationLevel.Item:
                    {
                        // At Item level only the checks tied to the edited field are added. Any
                        // other field name adds nothing here but still reaches the shared checks
                        // after the switch.
                        if (args.FieldName == "QUANTITY")
                        {
                            args.AddError(new InvalidQuantityValidationError(item));
                            args.AddError(new InvalidLotRemainsValidationError(_invoiceOut, item));
                            args.AddError(new InvalidWeightQuantityValidationError(item.QUANTITY, item.IS_WEIGHT));
                            args.AddError(new InvalidReqOperExceedQtyItemValidationWarning(item));
                        }
                        if (args.FieldName == "INVOICE_SOURCE")
                        {
                            args.AddError(new InvalidLotDocDateValidationError(_invoiceOut.DATE, item.LOT_DOC_DATE));
                        }
                        if (args.FieldName == "BEST_BEFORE")
                        {
                            // Exactly one of the expired warning or the expired error is added,
                            // chosen by ALLOW_SUB_EXPIRED. The empty best-before error is separate
                            // and is skipped when ALLOW_SUB_EMPTY_BEST_BEFORE is true.
                            if (AllowSubExpired)
                            {
                                args.AddError(new InvalidBestBeforeValidationWarning(_invoiceOut, item));
                            }
                            if (!AllowSubExpired)
                            {
                                args.AddError(new InvalidBestBeforeValidationError(_invoiceOut, item));
                            }
                            if (!AllowSubEmptyBestBefore)
                            {
                                args.AddError(new EmptyBestBeforeValidationError(_invoiceOut, item));
                            }
                        }
                        if (args.FieldName == "PRICE_SAL")
                        {
                            args.AddError(new RetailPriceBelowSupplierPriceValidationWarning(item));
                            args.AddError(new RetailPriceIsZeroValidationWarning(item));
                        }
                        break;
                    }
                case ValidationLevel.Document:
                    {
                        args.AddError(new InvalidLotStoreValidationError(_invoiceOut, item));
                        args.AddError(new InvalidControlTimeLicenseItemValidationWarning(_invoiceOut, item));
                        args.AddError(new BalanceOffBalanceValidationError(EBalanceOffBalanceDocument.INVOICE_OUT, _invoiceOut.Items, item));
                        args.AddError(new InvalidInvoiceOutItemKizValidationWarning(_invoiceOut, item));
                        // At Document level, defect goods count as an error for each item whenever
                        // settings exist and Enabled is true.
                        var gds = GetGoodsDefectWarnSettings();
                        if (gds != null && gds.Enabled)
                        {
                            args.AddError(new GoodsDefectItemsIncludedValidationError(_invoiceOut, gds, true, item));
                        }
                        break;
                    }
            }
            // These run at every level, including levels the switch does not handle: first the
            // supplier checks in the None state, then the contract and request item checks.
            _supplierDataValidator.Validate(
                new EnvironmentDocumentDetails(_invoiceOut, _entityCache),
                new InvoiceOutSupplierCheckItem(item),
                args,
                SupplierDataCheckLogic.SupplierDataCheckValidationState.None
                );
            ContractsController.IsValidDocItem(_invoiceOut, Contract, args);
            RequestObjectController.IsValidRequestDocItem(_invoiceOut, Request, args);
        }


        /// <summary>
        /// When processing is true, the stricter set is used: the request-quantity check becomes an
        /// error instead of a warning, and the contractor code, contract lock date, gos-contract
        /// code and KIZ checks are added.
        /// </summary>
        public bool CheckInvoiceOut(bool processing = false)
        {
            // stage1 collects document errors and warnings, while warnArgs collects item summary
            // warnings. Both are passed to ContinueWithWarningsAndBreakOnErrors, whose result is
            // returned.
            var stage1 = new ValidationArgs(_invoiceOut);
            stage1.AddError(new InvalidDocDateValidationError(_invoiceOut));
            stage1.AddError(new InvalidItemsValidationError(_invoiceOut));
            stage1.AddError(new InvalidStoreValidationError(_invoiceOut));
            stage1.AddError(new InvalidBuyerValidationError(_invoiceOut));
            stage1.AddError(new InvalidControlTimeLicenseValidationWarning(_invoiceOut));
            stage1.AddError(new InvalidProductionRecipientValidationWarning(_invoiceOut));
            if (processing)
            {
                stage1.AddError(new InvalidQuantityReqOperValidationError(_invoiceOut));
            }
            else
            {
                stage1.AddError(new InvalidQuantityReqOperValidationWarning(_invoiceOut));
            }
            if (processing)
            {
                stage1.AddError(new InvalidContractorKizCodeValidationWarning(_invoiceOut));
            }
            ContractsController.CheckDocContracts(_invoiceOut, Contract, stage1);
            if (processing)
            {
                ContractsController.CheckLockDateDocContracts(_invoiceOut, Contract, stage1);
                stage1.AddError(new InvalidUnregKizCodeGoodsByGosContractValidationError(_invoiceOut));
            }
            if (processing)
            {
                stage1.AddError(new InvalidKizValidationError(_invoiceOut));
            }
            RequestObjectController.CheckRequestDoc(_invoiceOut, Request, stage1);

            // Only the four listed supplier check types are run against the document as a whole.
            _supplierDataValidator.ValidateEnvironment(new EnvironmentDocumentDetails(_invoiceOut, _entityCache), stage1,
                TypeSupplierDataCheck.Apteka, TypeSupplierDataCheck.GlobalPriceCode,
                TypeSupplierDataCheck.TotalAmountVAT, TypeSupplierDataCheck.VatForKits
                );

            var warnArgs = new ValidationArgs(_invoiceOut);
            ValidationUtils.GetValidationItemSummaryWarnings(warnArgs, _invoiceOut.Items);

            // Проверка на недопуск товара
            var goodsDefectSettings = GetGoodsDefectWarnSettings();
            bool goodsDefectLicensedAndSettingsIsEnabled = goodsDefectSettings != null && goodsDefectSettings.Enabled;
            if (goodsDefectLicensedAndSettingsIsEnabled)
            {
                if (goodsDefectLicensedAndSettingsIsEnabled)
                {
                    // The Warning demeanor adds a document warning and the Error demeanor adds a
                    // document error; any other demeanor adds nothing to stage1.
                    switch (goodsDefectSettings.GetDemeanor())
                    {
                        case SysOptionGoodsWarnDefect.WarnGoodsDefectDemeanor.Warning:
                            stage1.AddError(new GoodsDefectItemsIncludedValidationWarning(_invoiceOut, goodsDefectSettings));
                            break;
                        case SysOptionGoodsWarnDefect.WarnGoodsDefectDemeanor.Error:
                            stage1.AddError(new GoodsDefectItemsIncludedValidationError(_invoiceOut, goodsDefectSettings, false, null));
                            break;
                    }
                }
                // The goods-defect result is carried by stage1 above, so per-item defect entries
                // are stripped from the summary warnings, and an item warning left with no other
                // errors is dropped. For example, an item with a defect error and a price warning
                // keeps only the price warning, while an item with only a defect error disappears.
                var withoutWarnsGpodsDefect = new List<ItemValidationWarning>();
                var listWithGoodsDefectErrors = warnArgs.Errors.Where(w => w is ItemValidationWarning).Cast<ItemValidationWarning>()
                        .ToList();
                foreach (var itemWarn in listWithGoodsDefectErrors)
                {
                    // Materialised first so that the removals below do not happen while
                    // ItemErrorsList is being enumerated.
                    var listGoodsDefectItemErrors = itemWarn.ItemErrorsList
                             .Where(error => error is GoodsDefectItemsIncludedValidationError ||
                                             error is GoodsDefectItemsIncludedValidationWarning).ToList();
                    foreach (var goodsDefectItemError in listGoodsDefectItemErrors)
                    {
                        itemWarn.ItemErrorsList.Remove(goodsDefectItemError);
                    }
                    if (itemWarn.ItemErrorsList.Count == 0)
                    {
                        withoutWarnsGpodsDefect.Add(itemWarn);
                    }
                }
                // Emptied warnings are removed only after the scan, so warnArgs is not changed
                // while its errors are being walked.
                foreach (var itemWarn in withoutWarnsGpodsDefect)
                {
                    warnArgs.ErorrsList.Remove(itemWarn);
                }
            }
            return ValidationUtils.ContinueWithWarningsAndBreakOnErrors(stage1, warnArgs);
        }

        /// <summary>
        /// Runs a store check plus a warning that lists the operational request lots; warnArgs
        /// stays empty, so only stage2 decides the result.
        /// </summary>
        public bool CheckInvoiceOutByRequestOperational(IEnumerable<REQUEST_OPERATIONAL> reqOperList, IEnumerable<REQUEST_OPERATIONAL_LOT> reqOperLots)
        {
            var stage2 = new ValidationArgs(_invoiceOut);
            stage2.AddError(new InvalidStoreValidationError(_invoiceOut));
            stage2.AddError(new InvalidReqOperLotValidationWarning(reqOperList, reqOperLots));
            var warnArgs = new ValidationArgs(_invoiceOut);
            return ValidationUtils.ContinueWithWarningsAndBreakOnErrors(stage2, warnArgs);
        }

        /// <summary>
        /// Reports errors when the new operational requests disagree with the invoice on contract
        /// or contractor; no warnings are collected.
        /// </summary>
        public bool CheckInvoiceOutByRequestOperationalEquals(IEnumerable<REQUEST_OPERATIONAL> reqOperListNew)
        {
            var stage2 = new ValidationArgs(_invoiceOut);
            stage2.AddError(new InvalidReqOperNoEqualsContractsValidationError(reqOperListNew, _invoiceOut));
            stage2.AddError(new InvalidReqOperNoEqualsContractorsValidationError(reqOperListNew, _invoiceOut));
            var warnArgs = new ValidationArgs(_invoiceOut);
            return ValidationUtils.ContinueWithWarningsAndBreakOnErrors(stage2, warnArgs);
        }
    }
}

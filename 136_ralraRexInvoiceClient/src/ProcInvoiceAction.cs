/*
 * Posts a saved incoming invoice from a grid row. Under a row lock it asks about partial KIZ
 * refusal, loads the invoice with its pricing model and runs document and item validation. It then
 * checks the electronic invoice checksum and the reconciled totals. After that it posts the
 * invoice, runs automatic revaluation, saves sample parameters, notifies the online order service
 * in the background and signs the document. The validation overload builds the contract, state
 * contract, request and supplier data check context once, then installs the invoice's item
 * callback, which ValidateInvoiceItem services. The isGardelia and processing flags switch many
 * checks between errors and warnings.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Contracts.BusinessObjects;
using ralraRex.Contracts.Client.Contract;
using ralraRex.Contracts.Client.GosContract;
using ralraRex.Contracts.Client.GosContract.BusinessObject;
using ralraRex.Contracts.Client.GosContract.Client;
using ralraRex.Contracts.Server;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Client.Goods;
using ralraRex.Dictionary.Client.Goods.Validation;
using ralraRex.Dictionary.Server;
using ralraRex.Dictionary.Server.Caching;
using ralraRex.EDM;
using ralraRex.Invoice.BusinessObjects;
using ralraRex.Invoice.Client.DigitalInvoicesImport.Import;
using ralraRex.Invoice.Client.Validation;
using ralraRex.Invoice.Server;
using ralraRex.MetaData;
using ralraRex.MetaData.Cache;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.Pricing.Server;
using ralraRex.Request.BusinessObjects;
using ralraRex.Request.Client;
using ralraRex.Gardelia;
using ralraRex.SupplierDataCheck.SupplierDataCheck;
using ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using TypeSupplierDataCheck = ralraRex.SupplierDataCheck.TypeSupplierDataCheck;
using INVOICE = ralraRex.Invoice.BusinessObjects.INVOICE;
using PRICING_PRICING_MODEL_BL = ralraRex.Pricing.Server.PRICING_PRICING_MODEL_BL;

namespace ralraRex.Invoice.Client
{
    /// <summary>
    /// Grid action that acts only on rows whose DOCUMENT_STATE is SAVE and moves them to PROC.
    /// </summary>
    public class ProcInvoiceAction : InventorySessionLock
    {
        /// <summary>
        /// Loads the supplier contractor of obj and stores its KIZ_ACCEPTION_TYPE and the invoice
        /// in the static fields below. It returns the type, or 0 when the contractor has none. The
        /// fields are static, so every instance and thread shares them.
        /// </summary>
        protected static short Get_Client_KIZ_ACCEPTION_TYPE(INVOICE obj)
        {
            var idSupplier = obj.ID_CONTRACTOR_SUPPLIER;
            var contractorsBL = new CONTRACTOR2_BL();
            var contractor = contractorsBL.Load(idSupplier);

            mClient_KIZ_ACCEPTION_TYPE = contractor.KIZ_ACCEPTION_TYPE;
            mObj = obj;
            return mClient_KIZ_ACCEPTION_TYPE ?? 0;
        }

        /// <summary>
        /// Acceptance type from the last Get_Client_KIZ_ACCEPTION_TYPE call; null until the first
        /// call or when the contractor has no value.
        /// </summary>
        static short? mClient_KIZ_ACCEPTION_TYPE = null;

        /// <summary>
        /// Invoice passed to the last Get_Client_KIZ_ACCEPTION_TYPE call.
        /// </summary>
        static INVOICE mObj = null;

        /// <summary>
        /// Проведение
        /// </summary>
        protected override void InnerExecute(IGridController gridController, DataRow row)
        {
            var bl = new INVOICE_BL();
            var documentState = Utils.GetString(row, "DOCUMENT_STATE");
            // Rows not in SAVE state are left alone, which matches InnerIsEnabled.
            if (row == null || documentState != "SAVE")
                return;
            // The INV_BLOCK lock on the row guid is the same key that RestoreInvoiceAction takes.
            // The finally block releases it, so every early return below also unlocks.
            var locker = new MetaBindableLock("INV_BLOCK", gridController.RowGuid(row));
            locker.Lock();

            try
            {
                var id = gridController.RowGuid(row);
                // The result has three states: null means partial refusal is not possible and
                // posting goes on; true means the user agreed; false means the user declined,
                // which aborts posting. The refusal itself is sent only at the end, after posting
                // succeeds.
                var cancelFaultyKiz = CanKizCancelPart(id, bl);
                if (cancelFaultyKiz.HasValue && !cancelFaultyKiz.Value)
                    return;

                var mInvoice = bl.Load(id);

                mInvoice.PricingModel = new PRICING_PRICING_MODEL_BL().Load(mInvoice.ID_PRICING_PRICING_MODEL);

                var isGardelia = LicenseChecker.TryModuleLicensed(LicensedModules.Gardelia);

                // Runs with processing set to true, so errors block. A failed validation returns
                // before anything is written.
                if (!ValidateInvoice(mInvoice, true, isGardelia))
                    return;

                // Проверка целостности электронных накладных
                var contractor = new CONTRACTOR_BL().Load(mInvoice.ID_CONTRACTOR_SUPPLIER) as CONTRACTOR;
                // Hub suppliers skip the checksum check entirely.
                if (!contractor.IS_HUB)
                {
                    var digitalInvoice = DigitalInvoceHelper.CheckNecessityOfCRCVerification(mInvoice.ID_CONTRACTOR_SUPPLIER);

                    if (digitalInvoice)
                    {
                        // CancelProcessing stops posting. Any other result is stored, with the
                        // flag true only for ProceedWithValid.
                        var result = DigitalInvoceHelper.ValidateDDigitalInvoceChecksum(mInvoice);
                        if (result == CRCValidationResult.CancelProcessing)
                            return;

                        bl.SaveCRCValid(id, result == CRCValidationResult.ProceedWithValid);
                    }
                }

                // May show the totals dialog and save the entered document sum and VAT before
                // posting.
                if (!IsReconciliationTotalsOk(bl, mInvoice, ralraRex.BusinessObjects.CheckAmountActionType.Proc))
                    return;

                // Runs before Proc so the revaluation is built from remains that do not yet
                // include this invoice's posting.
                InvoiceItemCalculator.OptPriceCreateRevaluationFromInvoiceRemains(mInvoice.ID_INVOICE_GLOBAL);

                bl.Proc(id);
                // Automatic revaluation needs the invoice already posted, so it follows Proc.
                PerformAutoRevaluation(id, row);

                var useSampleParameters = new STORE_BL().IsUsePricingModelSampleParameters(mInvoice.ID_STORE);
                if (useSampleParameters)
                    bl.SaveSampleParameters(mInvoice);

                // The connection string is captured so the background task can build its own
                // NortavelBL instead of sharing objects with this thread.
                var connString = new DataService_BL().ConnectionString;
                // The notification runs on a background task, so posting does not wait for the
                // online order service. Only NortavelWebApiException is caught and logged. Any
                // other exception stays inside the unobserved task.
                if (new ralraRex.NortaVel.UI.NortavelBL(connString).IsDocumentFromNortaVel(mInvoice.ID_INVOICE, 2L))
                {
                    Task.Factory.StartNew(() =>
                    {
                        try
                        {
                            Logger.Info("Проведение приходной накладной: Отправка запроса смены статуса заказа на \"ожидает получения в аптеке\". Номер заказа: " + mInvoice.ORDER_NUMBER);
                            var webApi = new ralraRex.NortaVel.Api.NortavelWebApi(new ralraRex.NortaVel.Api.NortavelSettings(""));
                            webApi.UpdateOrderState(webApi.ParseTaltaliaOrder(mInvoice.ORDER_NUMBER), 5, "");

                            Logger.Info("Проведение приходной накладной: Отправка запроса смены статуса заказа на \"ожидает получения в аптеке\". Номер заказа: " + mInvoice.ORDER_NUMBER + " - Успешно");

                            var nortavelBL = new ralraRex.NortaVel.UI.NortavelBL(connString);
                            var idOrderGlobal = nortavelBL.IdOrderGlobalByOrderId(mInvoice.ORDER_NUMBER);
                            // The bind date is updated only when the order number maps to a global
                            // order id.
                            if (idOrderGlobal != null)
                            {
                                nortavelBL.UpdateBindDate((Guid)idOrderGlobal);
                            }
                        }
                        catch (ralraRex.NortaVel.Api.NortavelWebApiException e)
                        {
                            Logger.Error("Произошла ошибка при смене статуса интернет-заказа:" + Environment.NewLine + e);
                        }
                    });
                }

                // The grid row is marked PROC locally, then signing runs and the row is refreshed.
                row["DOCUMENT_STATE"] = "PROC";
                new DocumentSignAction().Execute(gridController, row, true);
                gridController.RefreshRow(id);

                // Only a Yes answer gives true here; null and false skip the refusal.
                if (cancelFaultyKiz == true)
                    bl.KizCancelPart(id);
            }
            finally
            {
                locker.Unlock();
            }
        }

        /// <summary>
        /// Returns null when the invoice allows no partial KIZ refusal, and otherwise the user's
        /// Yes or No answer.
        /// </summary>
        private bool? CanKizCancelPart(Guid invoiceId, INVOICE_BL bl)
        {
            if (!bl.CanKizCancelPart(invoiceId))
                return null;
            return MessageBox.Show("Отправить отказ от приемки отсутствующих КИЗ ?",
                        "Подтверждение", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        /// <summary>
        /// Returns true without a dialog when IsEnabledForStoreType reports that the check does not
        /// apply. Otherwise it shows FormCheckTotalSum with a tolerance of the summed item QUANTITY
        /// times AllowedDiff; for example, quantities 10 and 30 with AllowedDiff 0.05 give 2.
        /// Cancelling the dialog returns false. OK copies DocSum and DocVat onto the invoice, and
        /// the invoice is saved only for the Proc action type.
        /// </summary>
        public bool IsReconciliationTotalsOk(INVOICE_BL bl, INVOICE invoice, ralraRex.BusinessObjects.CheckAmountActionType actionType)
        {
            var settings = bl.GetCheckTotalSumSettings();
            if (IsEnabledForStoreType(settings, invoice.ID_STORE, actionType))
                return true;

            using (var frmCheckAmount = new FormCheckTotalSum())
            {
                frmCheckAmount.Text += (' ' + invoice.MNEMOCODE);
                decimal totalSum = invoice.Items.Sum(i => i.QUANTITY);
                decimal maxDiffFromTotal = totalSum * settings.AllowedDiff;
                if (DialogResult.OK != frmCheckAmount.ShowDialog(invoice, maxDiffFromTotal))
                {
                    return false;
                }

                invoice.SUM_DOC = frmCheckAmount.DocSum;
                invoice.NDS_DOC = frmCheckAmount.DocVat;
                // For other action types the entered sums stay only on the in-memory invoice.
                if (actionType == ralraRex.BusinessObjects.CheckAmountActionType.Proc)
                    bl.Save(invoice, null);

                return true;
            }
        }

        /// <summary>
        /// A true result means the check is skipped: the option is disabled, it targets another
        /// action type, or the store's type is missing from a non-empty type list. An empty list
        /// covers every store type, and the store is loaded only when the list has entries. False
        /// means the dialog is required.
        /// </summary>
        private bool IsEnabledForStoreType(ralraRex.BusinessObjects.SysOptionCheckInvoiceTotalAmount settings, long idStore, ralraRex.BusinessObjects.CheckAmountActionType actionType)
        {
            if (!settings.IsEnabled)
                return true;

            if (settings.ActionType != actionType)
            {
                return true;
            }

            if (settings.StoreTypeList.Any())
            {
                var store = (STORE)new STORE_BL().Load(idStore);
                if (!settings.StoreTypeList.Contains(store.ID_STORE_TYPE_GLOBAL))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Supplier data check revaluation for the row's store runs first. The processor then runs,
        /// and the message appears only when Perform reports that it created acts.
        /// </summary>
        private void PerformAutoRevaluation(Guid idInvoice, DataRow row)
        {
            var idStore = Utils.GetLong(row, "ID_STORE");
            new ActRevaluation2.Automation.AutoRevaluationBySupplierDataChecks().CheckInvoice(idInvoice, idStore);

            var performer = new InvoiceAutoRevaluationProcessor();
            if (!performer.Perform(idInvoice))
                return;

            MessageBox.Show("Были созданы новые акты переоценки", "Сообщение", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// проверка доступности действия
        /// </summary>
        protected override bool InnerIsEnabled(IGridController gridController, DataRow row)
        {
            // Same condition as InnerExecute's guard, so the action is offered only for saved
            // documents.
            var documentState = Utils.GetString(row, "DOCUMENT_STATE");
            return row != null && documentState == "SAVE";
        }

        /// <summary>
        /// Callback for one invoice item, reached through invoice.ValidateItem. Item-level calls
        /// dispatch on FieldName, and the contract and request item checks run for every field.
        /// Summary-level calls add the full item rule set. Supplier data and state contract item
        /// checks run after the switch at any level. The name invoice holds the item, and obj holds
        /// the document.
        /// </summary>
        internal static void ValidateInvoiceItem(object sender,
            INVOICE obj,
            GOS_CONTRACT gosContract,
            CONTRACTS_WITH_GOODS contract,
            REQUEST request,
            ValidationArgs args,
            SupplierDataCheckValidationState state,
            AssortmentPlanCheck apCheck,
            GosContractDocValidator gosContractDocValidator,
            ralraRex.SupplierDataCheck.RegisterPriceCache cache,
            ralraRex.SupplierDataCheck.Interfaces.ISupplierDataValidator supplierDataValidator,
            bool processing,
            bool isGardelia)
        {
            var invoice = args.Item as INVOICE_ITEM;
            // When not processing, every finding is reported as a warning.
            args.OnlyWarn = !processing;

            switch (args.Level)
            {
                case ValidationLevel.Item:
                    {
                        if (args.FieldName == "SCALING_RATIO_NAME")
                            args.AddError(new InvalidScalingRatioValidationError(invoice));
                        else if (args.FieldName == "QUANTITY")
                        {
                            args.AddError(new InvalidQuantityValidationError(invoice));
                            args.AddError(new InvalidWeightQuantityValidationError(invoice.QUANTITY, invoice.IS_WEIGHT));
                        }
                        else if (args.FieldName == "FACT_QTY")
                        {
                            args.AddError(new InvalidFactQtyValidationError(invoice));
                            args.AddError(new RashKolValidationWarning(invoice));
                        }
                        else if (args.FieldName == "BEST_BEFORE")
                            args.AddError(new InvalidDateBeforeValidationWarning(invoice));

                        else if (args.FieldName == "GOODS_NAME")
                        {
                            AssortmentPlanValidation.Validate(invoice.ID_GOODS, obj.ID_CONTRACTOR, apCheck, args);
                        }

                        else if (args.FieldName == "REGISTER_PRICE" && invoice.IMPORTANT)
                        {
                            ralraRex.SupplierDataCheck.RegisterPriceCheck.AddErrors(args, cache,
                                ralraRex.SupplierDataCheck.RegisterPriceCache.Coalesce(obj.INCOMING_BILL_DATE, obj.INCOMING_DATE, obj.DOCUMENT_DATE), invoice.ID_GOODS, invoice.REGISTER_PRICE);
                        }

                        ralraRex.Contracts.Client.Contract.ContractsController.IsValidDocItem(obj, contract, args);

                        RequestObjectController.IsValidRequestDocItem(obj, request, args);

                        break;
                    }

                case ValidationLevel.Summary:
                    {
                        args.AddError(new ralraRex.CommonEx.Validation.BalanceOffBalanceValidationError(ralraRex.CommonEx.EBalanceOffBalanceDocument.Invoice, obj.Items, invoice));

                        // validate for gos contract goods\service limit qty\sum
                        if (processing)
                            args.AddError(new InvalidGosContractGoodsServiceLimitQtyAndSumValidationWarning(invoice, gosContract));
                        else if (!ExternalStoreCache.Instance.IsExternalStore(obj.IdStore))
                        {
                            args.AddError(new InvalidKizValidationWarning(invoice));
                        }

                        if (isGardelia)
                        {
                            // The same commission store rule is an error when posting and a
                            // warning otherwise.
                            if (processing)
                            {
                                args.AddError(new InvalidGoodsKindInvoiceComissionStoreValidationError(obj, invoice));
                            }
                            else
                            {
                                args.AddError(new InvalidGoodsKindInvoiceComissionStoreValidationWarning(obj, invoice));
                            }
                        }

                        args.AddError(new InvalidPVatSupValidationError(invoice));
                        args.AddError(new InvalidPVatSalValidationError(invoice));
                        args.AddError(new OptPriceAdPriceValidationWarning(invoice));

                        if (isGardelia)
                        {
                            args.AddError(new InternetOrderCanReserveValidationWarning(obj, invoice));
                        }
                        args.AddError(new InvalidKizSerieValidationError(invoice));

                        break;
                    }
            }
            // Receives the item-level state passed in by the caller; the validation overload below
            // passes CanSaveAsDraft.
            if (supplierDataValidator != null)
                supplierDataValidator.Validate(new InvoiceSupplierDataCheckEnvironment(obj),
                    new InvoiceSupplierDataCheckItem(obj, invoice),
                    args,
                    state);

            // The same system option also disables the document-level state contract checks in
            // ValidateInvoice.
            if (!SysOptionCached.GetBool("DISABLE_INVOICE_GOV_CONTRACT_VALIDATION"))
                gosContractDocValidator.ValidateItem(gosContract, obj, args);
        }

        /// <summary>
        /// Document-level validation. It adds the header rules and the mode-dependent groups, then
        /// the supplier data environment checks and the contract and request checks. It collects
        /// item summary warnings into child args. ContinueWithWarningsAndBreakOnErrors decides the
        /// result from both sets.
        /// </summary>
        internal static bool ValidateInvoice(INVOICE invoice,
            GOS_CONTRACT gosContract,
            CONTRACTS_WITH_GOODS contract,
            REQUEST request,
            GosContractDocValidator gosContractDocValidator,
            ralraRex.SupplierDataCheck.Interfaces.ISupplierDataValidator supplierDataValidator,
            bool processing,
            bool isGardelia)
        {
            var validationArgs = new ValidationArgs(invoice);
            validationArgs.OnlyWarn = !processing;

            // The contract lock date check is applied only when posting, and as an error.
            if (processing)
                ralraRex.Contracts.Client.Contract.ContractsController.CheckLockDateDocContracts(invoice, contract, validationArgs, ValidationErrorType.Error);

            validationArgs.AddError(new InvalidSupplierValidationError(invoice));
            validationArgs.AddError(new InvalidDocDateValidationError(invoice));
            validationArgs.AddError(new InvalidStoreValidationError(invoice));
            validationArgs.AddError(new InvalidPricingModelValidationError(invoice));
            validationArgs.AddError(new InvalidItemsValidationError(invoice));
            validationArgs.AddError(new InvalidIncomingBillValidationError(invoice));
            validationArgs.AddError(new RashKolDocValidationWarning(invoice));
            validationArgs.AddError(new ControlTimeLicenseValidationWarning(invoice));
            validationArgs.AddError(new InvalidIncomingDocDateValidationError(invoice));
            validationArgs.AddError(new InvalidIncomingBillDateValidationError(invoice));
            validationArgs.AddError(new InvalidIncomingDocValidationError(invoice));
            validationArgs.AddError(new IsControlledValidationWarning(invoice));
            validationArgs.AddError(new EmptyGosContractValidationError(invoice));
            validationArgs.AddError(new InvalidInvoiceNeedGosContractValidationError(invoice, gosContract));
            validationArgs.AddError(new InvalidInternetOrderHubValidationError(invoice));

            if (!SysOptionCached.GetBool("DISABLE_INVOICE_GOV_CONTRACT_VALIDATION"))
            {
                validationArgs.AddError(new InvalidLotNumValidationError(contract, gosContract));

                gosContractDocValidator.ValidateDoc(gosContract, invoice, validationArgs, processing);
            }

            if (isGardelia)
            {
                validationArgs.AddError(new DocDateDiffersFromCurrentValidationWarning(invoice));

                var isComittentRes = new CONTRACTOR_BL().IsComittentAndMaybeInBuyersGroup(invoice.ID_CONTRACTOR_SUPPLIER);
                validationArgs.AddError(new InvalidStoreComittentValidationError(invoice, isComittentRes.Item1));
                if (processing)
                {
                    validationArgs.AddError(new StopIncomingFromBuyersGroupValidationError(invoice, isComittentRes.Item2));
                    validationArgs.AddError(new InvalidHubAgentValidationError(invoice));
                }
                else
                {
                    validationArgs.AddError(new StopIncomingFromBuyersGroupValidationWarning(invoice, isComittentRes.Item2));
                    validationArgs.AddError(new InvalidHubAgentValidationWarning(invoice));
                }
            }
            else
            {
                validationArgs.AddError(new InvalidKizCodeImportValidationWarning(invoice));
                validationArgs.AddError(new InvalidKizAcceptionTypeImportValidationWarning(invoice));
            }

            // The SGTIN warning applies only when some item is a KIZ item and the store is not
            // external.
            if (invoice.Items.Any(a => a.IS_KIZ) && !ExternalStoreCache.Instance.IsExternalStore(invoice.IdStore))
            {
                validationArgs.AddError(new IsControlledWithSGTINValidationWarning(invoice));
            }

            if (supplierDataValidator != null)
            {
                // Without isGardelia only ExistenceInvoice, InvoicePriceIncreaseAfterReceipt and
                // ArchiveIncomDocRG are checked; with it there are seven types.
                List<TypeSupplierDataCheck> types = new List<TypeSupplierDataCheck>();
                types.Add(TypeSupplierDataCheck.ExistenceInvoice);
                types.Add(TypeSupplierDataCheck.InvoicePriceIncreaseAfterReceipt);
                if (isGardelia)
                {
                    types.Add(TypeSupplierDataCheck.StopIncomingFromBuyersGroup);
                    types.Add(TypeSupplierDataCheck.InvalidHubAgent);
                    types.Add(TypeSupplierDataCheck.InvalidStoreComittent);
                    types.Add(TypeSupplierDataCheck.ArchiveIncomDocGardelia);
                }
                // ArchiveIncomDocRG is checked in both modes. The Gardelia-only checks are added
                // before it.
                types.Add(TypeSupplierDataCheck.ArchiveIncomDocRG);

                supplierDataValidator.ValidateEnvironment(new InvoiceSupplierDataCheckEnvironment(invoice),
                      validationArgs,
                      types.ToArray());
            }

            ralraRex.Contracts.Client.Contract.ContractsController.CheckDocContracts(invoice, contract, validationArgs);

            RequestObjectController.CheckRequestDoc(invoice, request, validationArgs);

            // Item findings go into child args so they are kept apart from document findings until
            // the combined decision.
            var itemArgs = new ValidationArgs(validationArgs);

            ValidationUtils.GetValidationItemSummaryWarnings(itemArgs, invoice.Items);

            bool isValid = ValidationUtils.ContinueWithWarningsAndBreakOnErrors(validationArgs, itemArgs);

            // Without Gardelia, price-difference supplier warnings are collected again on fresh args
            // and shown. The result of that second pass never changes isValid.
            if (!isGardelia)
            {
                validationArgs = new ValidationArgs(invoice);
                itemArgs = new ValidationArgs(validationArgs);
                // Keeps only supplier data check warnings of the PriceDifferences or
                // ArchiveIncomingInvoicePriceIncrease types. Any other error type yields false.
                Func<IValidationError, bool> predicatSupplierDataErrors = t =>
                {
                    var supplierDataCheckError = t as ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckValidationWarning;
                    if (supplierDataCheckError == null)
                        return false;

                    var check = supplierDataCheckError.Check;
                    var checkType = check.SupplierDataCheck;
                    return checkType == TypeSupplierDataCheck.PriceDifferences ||
                                            checkType == TypeSupplierDataCheck.ArchiveIncomingInvoicePriceIncrease;
                };

                ValidationUtils.GetValidationItemSummaryWarnings(itemArgs, invoice.Items, predicatSupplierDataErrors);
                // The second display runs only when at least one item matched the predicate.
                if (itemArgs.Errors.Length > 0)
                {
                    ValidationUtils.ContinueWithWarningsAndBreakOnErrors(validationArgs, itemArgs);
                }

            }

            return isValid;
        }

        /// <summary>
        /// Builds the shared validation context once per call, so every item callback reuses the
        /// same validator, caches and loaded contracts. It then runs document validation.
        /// </summary>
        static bool ValidateInvoice(INVOICE invoice, bool processing, bool isGardelia)
        {
            var paramTypes = new PRICING_CONDITION_PARAM_BL().LoadParameterTypes();
            var expFactory = new ralraRex.SupplierDataCheck.SettingsExpressionFactory(paramTypes, new ralraRex.SupplierDataCheck.CachedHierarchicalTableProvider());

            var checks = new ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataChecks_BL().LoadSupplierChecks();
            var supplierDataValidator = SupplierDataCheckController.CreateValidator(expFactory, checks, new ralraRex.SupplierDataCheck.EntityCache());

            var contract = new CONTRACTS_BL().LoadWithGoods(invoice.ID_CONTRACTS_GLOBAL);
            var gosContract = new GosContractController().Load(invoice.ID_GOS_CONTRACT);
            var request = new RequestObjectController(null).Get(invoice.ID_REQUEST);
            var apCheck = new AssortmentPlanCheck(DocTypeSelectGoods.Invoice);
            var gosContractDocValidator = new GosContractDocValidator();
            // One register price cache serves all items of this invoice.
            var priceCache = new ralraRex.SupplierDataCheck.RegisterPriceCache();

            // The item callback always passes processing as true, whatever value this overload
            // received, so item-level args are not warn-only.
            invoice.ValidateItem = (sender, e) => ValidateInvoiceItem(sender, invoice, gosContract, contract, request, e, SupplierDataCheckValidationState.CanSaveAsDraft, apCheck, gosContractDocValidator, priceCache, supplierDataValidator, true, isGardelia);

            return ValidateInvoice(invoice, gosContract, contract, request, gosContractDocValidator, supplierDataValidator, processing, isGardelia);
        }
    }
}

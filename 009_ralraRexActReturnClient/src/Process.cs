/*
 * Processes the supplier-return document selected in a grid. InnerExecute locks the row by its
 * guid and loads the document, its GosContract and its goods contract. It hooks item checks to
 * ValidateItem and runs document checks in ValidateObject. An optional system-option check on the
 * corrective invoice fields comes next, then the document is processed, its reserve cleared, the
 * export run and the grid row refreshed. The lock is released in finally on every exit path.
 * GetRefVat caches VAT per goods id in _vats for the life of this instance.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using ralraRex.Gardelia;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.ActReturn.BusinessObjects;
using ralraRex.ActReturn.Server;
using ralraRex.StockRobot;
using System.Collections.Generic;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Dictionary.Server;
using ralraRex.Client.Core;
using ralraRex.Interfaces;
using ralraRex.Contracts.Client.GosContract.Client;
using ralraRex.Contracts.Client.Contract;
using ralraRex.ActReturn.Client.Validation;
using ralraRex.Dictionary.Client.Goods.Validation;
using ralraRex.CommonEx.Validation;
using ralraRex.Contracts.BusinessObjects;
using ralraRex.Client.Core.OptionsEx;
using ralraRex.EDM.Actions;
using Utils = ralraRex.MetaData.Core.Utils;
using EEditMode = ralraRex.MetaData.Core.EEditMode;

namespace ralraRex.ActReturn.Client
{
	/// <summary>
	/// Обработка документа "Акт возврата поставщику"    
	/// </summary>		
	public class Process : InventorySessionLock
    {
		/// <summary>
		/// Shared instance used by GetRefVat and ValidateObject; InnerExecute creates its own
		/// separate one for loading and processing.
		/// </summary>
		readonly ACT_RETURN_TO_CONTRACTOR_BL _bl = new ACT_RETURN_TO_CONTRACTOR_BL();
		/// <summary>
		/// VAT values keyed by goods id, filled lazily by GetRefVat and never cleared here, so a
		/// value stays cached as long as this Process instance lives.
		/// </summary>
		readonly Dictionary<long, decimal> _vats = new Dictionary<long, decimal>();

		/// <summary>
		/// Отработка выбранного в гриде документа
		/// </summary>
		protected override void InnerExecute(IGridController gridController, DataRow row)
		{
			var bl = new ACT_RETURN_TO_CONTRACTOR_BL();
			var id = gridController.RowId(row);
			var guid = gridController.RowGuid(row);
			// Lock keyed by "ACT_RETURN" and the row guid; it is taken before loading so the
			// document is read and processed under the lock, and the finally below releases it.
			var lockRow = new MetaBindableLock("ACT_RETURN", guid);
			lockRow.Lock();
			try
			{
				var obj = bl.Load(id);

				// договор
				var gosBl = new GosContractController();
				var gosContract = gosBl.Load(obj.ID_GOS_CONTRACT);
				// валидация документа по договору
				var gosDocValidator = new GosContractDocValidator();

				// товарный контракт
				var conBl = new Contracts.Server.CONTRACTS_BL();
				var contract = conBl.LoadWithGoods(obj.ID_CONTRACTS_GLOBAL);

                // The handler captures the already loaded contracts and validator, so each item
                // check reuses them instead of loading them again for every item.
                obj.ValidateItem = (sender, e) => ValidateItem(sender, obj, gosContract, contract, gosDocValidator, e);

                // резервируем документ
                new DocumentReserveFeature().LoadComplete(obj, false, EEditMode.Update);

                // The true argument is the processing flag, which ValidateObject passes on to the
                // GosContract validator; a false result returns without processing, and the
                // finally still unlocks.
                if (!ValidateObject(obj, gosContract, contract, gosDocValidator, true))
                    return;

                // ST-15 check field 'fix invoice num'
                var isFixInvoiceNumRequired = SysOption.GetValue("IS_FIX_INVOICE_NUM_REQUIRED");
                // If the option is empty or does not parse as the enum, this whole check is
                // skipped and processing goes on.
                if (!string.IsNullOrEmpty(isFixInvoiceNumRequired))
                {
                    FixInvoiceNumRequiredType type;
                    if (Enum.TryParse(isFixInvoiceNumRequired, out type))
                    {
                        // Only NO_MARK or DOCUMENT_ACTUALIZATION turn the check on; a parsed value
                        // with neither flag skips it as well.
                        if (type.HasFlag(FixInvoiceNumRequiredType.NO_MARK) ||
                            type.HasFlag(FixInvoiceNumRequiredType.DOCUMENT_ACTUALIZATION))
                        {
                            var useVat = true;

                            // Without ALWAYS_VAT the requirement follows the recipient
                            // contractor's USE_VAT; with ALWAYS_VAT, VAT use is taken as true.
                            if(!type.HasFlag(FixInvoiceNumRequiredType.ALWAYS_VAT))
                            {
                                var contractor = new ralraRex.Dictionary.Server.CONTRACTOR_BL().GetRow(obj.ID_CONTRACTOR_TO);
                                useVat = contractor.USE_VAT;
                            }

                            // A single IS_KIZ item turns the requirement off for this run and only
                            // shows a reminder; for example, one KIZ item among ten unmarked ones
                            // skips the block below.
                            if (obj.Items.Any(x => x.IS_KIZ))
                            {
                                useVat = false;

                                MessageBox.Show("Необходимо будет заполнить поля \"Номер корректировочного счёта-фактуры\" и \"Дата корректировочного счёта-фактуры\"",
                                    "Напоминание", 
                                    MessageBoxButtons.OK, 
                                    MessageBoxIcon.Information);
                            }

                            if (useVat)
                            {
                                // Counts as missing when the number is empty or the date is still
                                // DateTime.MinValue; either one alone is enough.
                                if (string.IsNullOrEmpty(obj.FIX_INVOICE_NUM) || obj.FIX_INVOICE_DATE == DateTime.MinValue)
                                {
                                    // When both flags are set, NO_MARK wins and processing stops;
                                    // with DOCUMENT_ACTUALIZATION alone the user may choose to
                                    // continue.
                                    if (type.HasFlag(FixInvoiceNumRequiredType.NO_MARK))
                                    {
                                        MessageBox.Show("Поля \"Номер корректировочного счёта-фактуры\" и \"Дата корректировочного счёта-фактуры\" на вкладке \"Корректировка\" для заполнения обязательны для немаркированного товара!!!",
                                            "Проверка данных акта возврата поставщику",
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Warning);
                                        return;
                                    }
                                    else
                                    {
                                        if (MessageBox.Show("Не заполнены поля \"Номер корректировочного счёта-фактуры\" и \"Дата корректировочного счёта-фактуры\" на вкладке \"Корректировка\". Продолжить отработку документа?",
                                            "Проверка данных акта возврата поставщику",
                                            MessageBoxButtons.YesNo,
                                            MessageBoxIcon.Warning) ==  DialogResult.No)
                                        {
                                            return;
                                        }
                                    }                                    
                                }
                            }
                        }

                    }
                }

                // отработка
                bl.Process(id, SecurityContextEx.USER_GUID);
                // Runs only after Process returns; if Process throws, the reserve clearing, export
                // and refresh are skipped, but the lock is still released.
                new DocumentReserve().ClearCurrentReserve(guid);

                // экспорт авторасхода
                new DocumentExportAction().Execute(gridController, row, true);

                // Refreshes after the export so the row shows the document's state once all steps
                // are done.
                gridController.RefreshRow(id);
			}
			finally
			{
				lockRow.Unlock();
			}
		}

		/// <summary>
		/// Возвращает, доступно ли действие, в зависимости от выбранных в гриде записей
		/// </summary>
		/// <param name="row"></param>
		/// <returns></returns>
		protected override bool InnerIsEnabled(IGridController gridController, DataRow row)
		{
		    var externalStore = Utils.GetString(row, "EXTERNAL_STORE");
            // && binds tighter than ||, so a Preliminary document is always enabled, while a
            // Committed one is enabled only when EXTERNAL_STORE is null.
            return ActionManager.CheckSelectedDocumentState(row, EDocumentState.Preliminary) || ActionManager.CheckSelectedDocumentState(row, EDocumentState.Committed) && externalStore == null;
		}

        /// <summary>
        /// Double-checked lookup: the first TryGetValue runs without the lock, and the second,
        /// under the lock, keeps two threads from both adding the same key, which Add would reject
        /// with an exception.
        /// </summary>
        private decimal GetRefVat(long idGoods)
        {
            decimal vat;
            if (!_vats.TryGetValue(idGoods, out vat))
            {
                lock (_vats)
                {
                    if (!_vats.TryGetValue(idGoods, out vat))
                    {
                        vat = _bl.GetVatByGoods(idGoods);
                        _vats.Add(idGoods, vat);
                    }
                }
            }
            return vat;
        }

        /// <summary>
        /// Проверка позиции
        /// </summary>
        public void ValidateItem(object sender, ActReturnToContractor obj,
            Contracts.Client.GosContract.BusinessObject.GOS_CONTRACT gosContract,
            CONTRACTS_WITH_GOODS contract,
            GosContractDocValidator gosContractDocValidator, ValidationArgs e)
        {
            // The cast assumes every validated item is an ActReturnToContractorItem; any other
            // type throws InvalidCastException.
            var item = (ActReturnToContractorItem)e.Item;

            switch (e.Level)
            {
                // At Row level only the checks tied to the changed field run; for example, editing
                // QUANTITY adds the three quantity checks but not the VAT check.
                case ValidationLevel.Row:
                    if (e.FieldName == nameof(ActReturnToContractorItem.QUANTITY))
                    {
                        e.AddError(new InvalidQuantityValidationError(item));
                        e.AddError(new InvalidLotQuantityValidationError(obj, item));
                        e.AddError(new InvalidWeightQuantityValidationError(item.QUANTITY, item.IS_WEIGHT));
                    }

                    if (e.FieldName == nameof(ActReturnToContractorItem.LOT_NAME))
                    {
                        e.AddError(new InvalidLotDocDateValidationError(obj.DATE, item.LOT_DOC_DATE));
                    }

                    if (e.FieldName == nameof(ActReturnToContractorItem.CONTRACTS_NAME))
                    {
                        e.AddError(new InvalidLotContractValidationWarning(obj, item));
                    }

                    if (e.FieldName == nameof(ActReturnToContractorItem.VAT_SUP))
                    {
                        // GetRefVat is passed as a delegate, so the reference VAT is fetched, and
                        // cached, only when this check asks for it.
                        e.AddError(new InvalidVatValidationError(item, GetRefVat));
                    }

                    break;
                // At Cell level the store, supplier, balance and KIZ checks run whatever the field
                // name.
                case ValidationLevel.Cell:
                    e.AddError(new InvalidLotStoreValidationError(obj, item));

                    e.AddError(new InvalidLotSupplierValidationError(obj, item));
                    e.AddError(new InvalidLotSupplierValidationWarning(obj, item));

                    e.AddError(new BalanceOffBalanceValidationError(EBalanceOffBalanceDocument.ActReturnToContractor, obj.Items, item));

                    e.AddError(new InvalidActReturnToContractorItemKizValidationWarning(obj, item));

                    break;
            }

            // договоры
            ContractsController.IsValidDocItem(obj, contract, e);

            // договор документооборота
            gosContractDocValidator.ValidateItem(gosContract, obj, e);
        }

        /// <summary>
        /// Проверка документа
        /// </summary>
        public bool ValidateObject(ActReturnToContractor obj,
            Contracts.Client.GosContract.BusinessObject.GOS_CONTRACT gosContract,
            CONTRACTS_WITH_GOODS contract,
            GosContractDocValidator gosContractDocValidator,
            bool processing)
        {
            var validationArgs = new ValidationArgs(obj);

            validationArgs.AddError(new InvalidDocDateValidationError(obj));
            validationArgs.AddError(new InvalidSupplierValidationError(obj));
            validationArgs.AddError(new InvalidStoreValidationError(obj));
            validationArgs.AddError(new InvalidItemsValidationError(obj));
            validationArgs.AddError(new InvalidPayerValidationError(obj));

            // Supplier-specific flag; when it is set, items are checked for lot contracts.
            var checkContracts = _bl.GetCheckContractsOfSupplier(obj.ID_CONTRACTOR_TO);
            if (checkContracts)
            {
                // The loop stops at the first item whose check adds an error, so at most one such
                // error is added; with errorCount 2, it breaks as soon as Errors.Length reaches 3.
                int errorCount = validationArgs.Errors.Length;
                foreach (var objItem in obj.Items)
                {
                    validationArgs.AddError(new InvalidLotContractValidationError(obj, objItem));
                    if (validationArgs.Errors.Length > errorCount)
                        break;
                }
            }

            // договоры
            ContractsController.CheckDocContracts(obj, contract, validationArgs);

            // проверка на предупреждения по строкам
            var itemWarningsArgs = new ValidationArgs(obj);
            // Item warnings are collected in their own args, apart from the document errors, and
            // both are passed together at the end.
            ValidationUtils.GetValidationItemSummaryWarnings(itemWarningsArgs, obj.Items);

            // валидация по договору
            gosContractDocValidator.ValidateDoc(gosContract, obj, validationArgs, processing);

            // Combines the document args and the item warnings into the one yes/no answer that
            // InnerExecute uses to go on or stop.
            return ValidationUtils.ContinueWithWarningsAndBreakOnErrors(validationArgs, itemWarningsArgs);
        }
    }
}

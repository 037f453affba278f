using System;
using System.Collections.Generic;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.CommonEx;
using ralraRex.Contracts.BusinessObjects;

namespace ralraRex.Contracts.Client.Contract.Validation
{
	/// <summary>
	/// Предупреждение при проверки контракта - "выходит за рамки допустимого количества".
	/// </summary>
	public class ContractGoodsQuantityOverdueValidationWarning : BaseValidationWarning
	{
		/// <summary>
		/// Создание класса ContractGoodsQuantityOverdueValidationWarning.
		/// </summary>
		/// <param name="doc">Документ</param>
		/// <param name="checkingItem">Проверяемый товар</param>
		/// <param name="goods">Контрактный товар</param>
		internal ContractGoodsQuantityOverdueValidationWarning(IContractsDoc doc, IContractsGoodsDocItem checkingItem, CONTRACTS_GOODS goods)
		{
			this.FormatMessage(doc, checkingItem, goods);
		}

		/// <summary>
		/// Создание класса ContractGoodsQuantityOverdueValidationWarning.
		/// </summary>
		/// <param name="doc">Документ для проверки</param>
		/// <param name="item">Проверяемый товар</param>
		/// <param name="contract">Контракт</param>
		public ContractGoodsQuantityOverdueValidationWarning(IContractsDoc doc, IContractsGoodsDocItem item, CONTRACTS_WITH_GOODS contract)
		{
			CONTRACTS_GOODS goods;
			ContractsGoodsUtils.GetContractsGoods(contract, item, out goods);
			this.FormatMessage(doc, item, goods);
		}

		/// <summary>
		/// Создание текста сообщения.
		/// </summary>
		/// <param name="doc">Документ для проверки</param>
		/// <param name="checkingItem">Проверяемый товар</param>
		/// <param name="goods">Контрактный товар</param>
		private void FormatMessage(IContractsDoc doc, IContractsGoodsDocItem checkingItem, CONTRACTS_GOODS goods)
		{
			if (goods == null)
			{
				return;
			}

			decimal itemsQuantity = 0;
			decimal subitemsQuantity = 0;

			// Rebind rows with the same LOT_ID_DOCUMENT are counted once, so a repeated lot adds
			// neither its sub-quantity nor its row quantity a second time.
			HashSet<string> existingLotNumbers = new HashSet<string>();

			// Вычислим сумму выше стоящих операций в счетах фактурах по проверяемому контракту.
			foreach (IContractsGoodsDocItem item in doc.Items)
			{
				PURCHASE_CONTRACT_REBIND_ITEM rebindItem = item as PURCHASE_CONTRACT_REBIND_ITEM;
				String lotId = rebindItem != null ? rebindItem.LOT_ID_DOCUMENT : String.Empty;

				if (!string.IsNullOrWhiteSpace(lotId))
				{
					if (existingLotNumbers.Contains(lotId))
					{
						continue;
					}
					else
					{
						existingLotNumbers.Add(lotId);
					}
				}

				IContractsGoodsRebindDocItem subItem = item as IContractsGoodsRebindDocItem;
				if (subItem != null)
				{
					// Sub-quantities already bound to this contract are collected and later given
					// back to the available quantity.
					subitemsQuantity += subItem.GetSubQuantity(goods.ID_CONTRACTS_GLOBAL);
				}

				// Вычислим сумму выше стоящих строк с тем же товаром.
				if (!ReferenceEquals(item, checkingItem) && (item.ID_CONTRACTS_GOODS_GLOBAL == goods.ID_CONTRACTS_GOODS_GLOBAL))
				{
					itemsQuantity += ContractsGoodsUtils.QuantityUnit(item);
				}
			}

			var contractQUANTITY = goods.QUANTITY;

			var contractAvailableQUANTITY = decimal.Zero;

			bool showContractQuantity = true;

			switch (doc.DocumentType) 
			{
				// КОНТРАКТ - ПРИХОД
				case ContractsDocumentType.Invoice: // Счет фактура
				case ContractsDocumentType.ImportRemains: //Счет фактура импорт по остаткам
				case ContractsDocumentType.PurshaseContractsRebind: // Привязка к контракту поступления
				case ContractsDocumentType.InvoiceOut: // Реализация
				case ContractsDocumentType.Bill: // Счет
				case ContractsDocumentType.Movement: // Перемещение
					// Available equals the contract quantity minus what has moved, excluding what
					// this document rebinds. Example: QUANTITY 100, QUANTITY_MOVE 70, subitems 20
					// gives 100 - (70 - 20) = 50.
					contractAvailableQUANTITY = goods.QUANTITY - (goods.QUANTITY_MOVE - subitemsQuantity);
					break;

				// КОНТРАКТ - РАСХОД
				case ContractsDocumentType.Return2Contractor: // Возвраты поставщику
				case ContractsDocumentType.ReturnFromBuyer: // Возвраты от покупателя
					// For returns the limit is what has already moved, and the message omits the
					// contract quantity.
					contractAvailableQUANTITY = goods.QUANTITY_MOVE;
					showContractQuantity = false;
					break;

				case ContractsDocumentType.ReturnFromBuyerLot: // Партионный возврат от покупателя
                    // Other document types keep an available quantity of zero, so any positive
                    // quantity exceeds it whenever the contract quantity is positive.
                    contractAvailableQUANTITY = goods.QUANTITY_SUB;
                    break;
			}

			decimal checkingItemUnitQuantity = ContractsGoodsUtils.QuantityUnit(checkingItem);

			// Если общее количество положительное и будет превышение, то сообщим об этом.
			if ((contractQUANTITY > 0) && ((itemsQuantity + checkingItemUnitQuantity) > contractAvailableQUANTITY))
			{
				this._message = showContractQuantity
					? SysMessage.GetMessage("CONTRACT_GOODS_QUANTITY_OVERDUE_VALIDATION_WITH_SHOW_CONTRACT_QTY", new object[] { contractQUANTITY, doc.DocumentType != ContractsDocumentType.ReturnFromBuyerLot ? "Остаток" : "Продано", contractAvailableQUANTITY, checkingItemUnitQuantity, itemsQuantity })
					: SysMessage.GetMessage("CONTRACT_GOODS_QUANTITY_OVERDUE_VALIDATION", new object[] { contractAvailableQUANTITY, checkingItemUnitQuantity, itemsQuantity });
			}
		}


	}
}

/*
 * Builds the validation results for a deduction act and its rows. Each class runs one check in its
 * constructor and fills the inherited message fields only when that check fails, so an instance
 * that passes carries no text. Document-level classes take the act alone. Row-level classes derive
 * from the summary base and also set a summary text for the document as a whole. Some checks take
 * the deduction reason, and the marked-goods checks hand their work to shared helpers.
 */
using System;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Kiz.Presentations.BasePresentations;
using ralraRex.ActDeduction.Client.NEW.BusinessObject;
using System.Linq;
using ralraRex.CommonEx.Base.ObjectController;
using System.Windows.Forms;
using ralraRex.CommonEx.Base;
using ralraRex.ActDeduction.Client.NEW.Client;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.ActDeduction.Client.NEW.Server;
using ralraRex.Kiz.Presentations;


namespace ralraRex.ActDeduction.Client.NEW.Client.ActDeduction.Validation
{
	class InvalidDocDateValidationError : BaseValidationError
	{
		public InvalidDocDateValidationError(ACT_DEDUCTION obj)
		{
			// DateTime.MinValue is the default of an unset DateTime, so a date that was never
			// entered fails here.
			if (obj.DATE == DateTime.MinValue)
			{
				_message = "Не заполенена дата документа";
			}
		}
	}

	class InvalidDeductionReasonValidationError : BaseValidationError
	{
		public InvalidDeductionReasonValidationError(ACT_DEDUCTION act, DeductionReason.BusinessObject.DeductionReason reason)
		{
			// When no reason is chosen, this check reports nothing.
			if (reason == null)
            { 
                return;
            }
			// The reason is valid when any of its bound store types matches the act's global store
			// type. A reason with no bound store types always fails, because the loop ends without
			// a match.
			foreach (DeductionReason.BusinessObject.DeductionReasonStoreType item in reason.BindedStoreTypes)
			{
				if(item.IdStoretypeGlobal == act.ID_STORE_TYPE_GLOBAL)
					return ;
			}
			_message = "Указана неверная причина списания";
		}
	}

	#region Lot/Batch

	class InvalidStoreValidationError : BaseValidationError
	{
		public InvalidStoreValidationError(ACT_DEDUCTION obj)
		{
			// A zero or negative store id counts as no store selected.
			if (obj.ID_STORE <= 0)
			{
				_message = "Не выбран склад";
			}
		}
	}

	class InvalidLotStoreValidationError : BaseSummaryValidationError
	{
		public InvalidLotStoreValidationError(ACT_DEDUCTION obj, ACT_DEDUCTION_ITEM item)
		{
			// Rows without a lot (empty Guid) are skipped. A row with a lot fails when its store
			// differs from the act's store.
			if (item.ID_LOT_GLOBAL != Guid.Empty && item.ID_STORE != obj.ID_STORE)
			{
				_message = "Партия не принадлежит выбранному складу";
				_summaryMessage = "Некоторые партии не принадлежат выбранному складу";
			}
		}
	}

	class InvalidItemsValidationError : BaseValidationError
	{
		public InvalidItemsValidationError(ACT_DEDUCTION obj)
		{
			if (obj.Items.Count == 0)
			{
				_message = "Не заполнены строки документа";
			}
		}
	}

	class InvalidLotRemainsValidationError : BaseSummaryValidationError
	{
		public InvalidLotRemainsValidationError(ACT_DEDUCTION obj, ACT_DEDUCTION_ITEM item)
		{
			// Marked rows are checked by the sum of their marking-code quantities rather than by
			// the row quantity. For example, codes of 1, 1 and 0.5 give 2.5, which fails against a
			// remainder of 2.
			if (item.IS_KIZ)
			{
				if (item.Kiz.Sum(x => x.QUANTITY) > item.QUANTITY_REM)
				{
					_message = "Недостаточно товара на складе";
					_summaryMessage = "Недостаточно товара на складе";
				}
			}
			else if (item.QUANTITY > item.QUANTITY_REM)
			{
				_message = "Недостаточно товара на складе";
				_summaryMessage = "Недостаточно товара на складе";
			}
		}
	}

	#endregion

	#region Item
	class InvalidQuantityValidationError : BaseSummaryValidationError
	{
		public InvalidQuantityValidationError(ACT_DEDUCTION_ITEM item)
		{
			// Zero and negative quantities both fail.
			if (item.QUANTITY <= 0)
			{
				_message = "Указано неверное количество товара";
				_summaryMessage = "Для некоторых строк документа указано неверное количество товара";
			}
		}
	}

	class InvalidGoodsKindValidationError : BaseSummaryValidationError
	{
		public InvalidGoodsKindValidationError(ACT_DEDUCTION_ITEM item, DeductionReason.BusinessObject.DeductionReason reason)
		{
			// A missing reason, or a reason with no goods kinds, places no limit on the row's
			// goods kind.
			if (reason == null || reason.GoodsKinds.Count == 0)
			{
				return;
			}
            foreach (MetaData.Client.DataRowItem goodsKind in reason.GoodsKinds)
            {
                // Names are compared with ordinary string equality, so case and spacing must match
                // exactly for the row to pass.
                if(goodsKind.Text == item.GOODS_KIND_NAME)
                   return;  
            }
            _message = "Указан неверный вид номенклатуры";
            _summaryMessage = "Для некоторых строк документа выбранный вид номенклатуры не привязан к причине списания";
            
		}
	}

	class DuplicateGoodsValidationError : BaseSummaryValidationError
	{
		public DuplicateGoodsValidationError(ACT_DEDUCTION obj, ACT_DEDUCTION_ITEM item)
		{
            ACT_DEDUCTION_ITEM duplicate;
            // ActDeductionItemUtils decides what counts as a duplicate; only whether one exists
            // affects the result.
            if (ActDeductionItemUtils.IsDuplicateItem(obj, item, out duplicate))
            {
                _message = "Товар подобран в документ несколько раз";
                _summaryMessage = "Некоторые товары подобраны в документ несколько раз";
            }
		}
	}

    #endregion

    #region ActDeductionItemKizValidations

    class DisassemblingActDeductionItemKizValidationError : BaseSummaryValidationError
    {
        public DisassemblingActDeductionItemKizValidationError(ACT_DEDUCTION obj, DeductionReason.BusinessObject.DeductionReason reason)
        {
            // The check passes whenever the controller's disassembling test accepts the act and
            // reason. Otherwise both texts are set, and the detailed text names the reason that
            // must be chosen.
            if (ActDeductionController.DisassemblingReason(obj, reason)) 
                {
                    return;
                }
            _summaryMessage = $"Для делённого маркированного товара выбрана{Environment.NewLine}неверная причина списания для отправки в МДЛП{Environment.NewLine}";
            _message = $"Для делённого маркированного товара выбрана{Environment.NewLine}неверная причина списания для отправки в МДЛП.{Environment.NewLine}Необходимо выбрать: \"Списание разукомплектованной потребительской упаковки\"{Environment.NewLine}";
        }
    }

    /// <summary>
    /// This uses the same check and the same texts as the error class above; only the base class
    /// differs, and the base class sets how the result is treated.
    /// </summary>
    class DisassemblingActDeductionItemKizValidationWarning : BaseSummaryValidationWarning
    {
        public DisassemblingActDeductionItemKizValidationWarning(ACT_DEDUCTION obj, DeductionReason.BusinessObject.DeductionReason reason)
        {
            if (ActDeductionController.DisassemblingReason(obj, reason))
                {
                    return;
                }
            _summaryMessage = $"Для делённого маркированного товара выбрана{Environment.NewLine}неверная причина списания для отправки в МДЛП{Environment.NewLine}";
            _message = $"Для делённого маркированного товара выбрана{Environment.NewLine}неверная причина списания для отправки в МДЛП.{Environment.NewLine}Необходимо выбрать: \"Списание разукомплектованной потребительской упаковки\"{Environment.NewLine}";
        }
    }

    class InvalidActDeductionItemKizValidationError : BaseSummaryValidationError
    {
        public InvalidActDeductionItemKizValidationError(ACT_DEDUCTION obj, ACT_DEDUCTION_ITEM item)
        {
            // The marked-row check is done wholly by the shared helper, which writes both texts
            // through the ref parameters.
            GTINUtilsEx.KizEntityValidate<ACT_DEDUCTION_ITEM>(Kz.UI, item, ref _message, ref _summaryMessage);
        }
    }

    class InvalidActDeductionItemKizValidationWarning : BaseSummaryValidationWarning
	{
		public InvalidActDeductionItemKizValidationWarning(ACT_DEDUCTION obj, ACT_DEDUCTION_ITEM item)
		{
			GTINUtilsEx.KizEntityValidate<ACT_DEDUCTION_ITEM>(Kz.UI, item, ref _message, ref _summaryMessage);
		}
	}
    #endregion

}

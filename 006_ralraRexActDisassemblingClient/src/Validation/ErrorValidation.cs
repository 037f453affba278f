using System.Linq;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.ActDisassembling.BusinessObjects;
using System;
using ralraRex.StockRobot;

namespace ralraRex.ActDisassembling.Client.Validation
{
    /// <summary>
    /// Проверка объекта Заявка на проведение внутренней разукомплектации товара на валидность
    /// </summary>
    internal class InvalidGoodsWeightValidationError : BaseSummaryValidationError
    {
        /// <summary>
        /// Flags a weighed-goods line; IS_WEIGHT is compared with true, so a null value does not
        /// raise the error.
        /// </summary>
        public InvalidGoodsWeightValidationError(ACT_DISASSEMBLING_ITEM item)
        {
            if (item.IS_WEIGHT == true)
            {
                this._message = "Разукомплектация весового товара запрещена";
                this._summaryMessage = "Разукомплектация весового товара запрещена";
            }
        }
    }

    /// <summary>
    /// Проверка объекта Заявка на проведение внутренней разукомплектации товара на валидность
    /// </summary>
    internal class InvalidItemQuantityValidationError : BaseSummaryValidationError
    {
        public InvalidItemQuantityValidationError(ACT_DISASSEMBLING_ITEM item)
        {

            // Only an exact zero counts as missing; a negative quantity passes this check.
            if (item.QUANTITY_FROM == 0)
            {
                this._message = "Не указано количество";
                this._summaryMessage = "Для некоторых строк документа указано неверное количество товара";
            }
        }
    }

    /// <summary>
    /// Проверка объекта Заявка на проведение внутренней разукомплектации товара на валидность
    /// </summary>
    internal class InvalidItemsCountValidationError : BaseValidationError
    {
        /// <summary>
        /// A null list and an empty list are treated alike, so the document needs at least one
        /// line.
        /// </summary>
        public InvalidItemsCountValidationError(ACT_DISASSEMBLING obj)
        {
            if (obj.Items == null || obj.Items.Count <= 0)
            {
                this._message = "Не заполнены строки документа";
            }
        }
    }

    /// <summary>
    /// Проверка объекта Заявка на проведение внутренней разукомплектации товара на валидность
    /// </summary>
    internal class InvalidItemSRFromToValidationError : BaseSummaryValidationError
    {
        public InvalidItemSRFromToValidationError(ACT_DISASSEMBLING_ITEM item)
        {
            // A line is rejected when either the unit or the quantity stays the same, since
            // nothing would then be broken down.
            if ((item.ID_SCALING_RATIO_TO == item.ID_SCALING_RATIO_FROM)
                || (item.QUANTITY_FROM == item.QUANTITY))
            {
                // If any code on the line is an SSCC, the unchanged unit or quantity is accepted.
                if (item.Kiz.Any(x => x.IsSscc()) == false)
                {
                    this._message = "Измените единицы разукомплектации";
                    this._summaryMessage = "Измените единицы разукомплектации";
                }
            }

        }
    }

    /// <summary>
    /// Проверка объекта Заявка на проведение внутренней разукомплектации товара на валидность
    /// </summary>
    internal class InvalidItemSRFromValidationError : BaseSummaryValidationError
    {
        public InvalidItemSRFromValidationError(ACT_DISASSEMBLING_ITEM item)
        {
            // Zero means no source unit was chosen.
            if (item.ID_SCALING_RATIO_FROM == 0)
            {
                this._message = "Не задана исходная единица измерения";
                this._summaryMessage = "Не задана исходная единица измерения";
            }
        }
    }

    /// <summary>
    /// Проверка объекта Заявка на проведение внутренней разукомплектации товара на валидность
    /// </summary>
    internal class InvalidItemSRToValidationError : BaseSummaryValidationError
    {
        public InvalidItemSRToValidationError(ACT_DISASSEMBLING_ITEM item)
        {
            // Zero means no target unit was chosen.
            if (item.ID_SCALING_RATIO_TO == 0)
            {
                this._message = "Не задана единица измерения для разукомплектации";
                this._summaryMessage = "Не задана единица измерения для разукомплектации";
            }
        }
       
    }

    /// <summary>
    /// Проверка объекта Заявка на проведение внутренней разукомплектации товара на валидность
    /// </summary>
    internal class InvalidLotRemainsValidationError : BaseSummaryValidationError
    {
        public InvalidLotRemainsValidationError(ACT_DISASSEMBLING_ITEM item)
        {
            // The quantity is compared with Accessible in the same terms, so equal amounts pass
            // and only a strict excess fails.
            if (item.QUANTITY_FROM > item.Accessible)
            {
                this._message = "Недостаточно товара на складе";
                this._summaryMessage = "Недостаточно товара на складе";
            }
        }
    }

    /// <summary>
    /// Проверка объекта Заявка на проведение внутренней разукомплектации товара на валидность
    /// </summary>
    internal class InvalidStoreValidationError : BaseValidationError
    {
        public InvalidStoreValidationError(ACT_DISASSEMBLING obj)
        {
            // Zero means no store was chosen.
            if (obj.ID_STORE == 0)
            {
                this._message = "Не выбран склад";
            }

            // Для роботов разукомплектация запрещена
            if (RobotManager.Instance.IsStockRobot(obj.ID_STORE))
            {
                this._message = "Нельзя проводить разукомплектацию на складе робота";
            }
        }
    }

    /// <summary>
    /// Проверка объекта Заявка на проведение внутренней разукомплектации товара на валидность
    /// </summary>
    internal class IsNotKizValidationError : BaseSummaryValidationError
    {
        public IsNotKizValidationError(ACT_DISASSEMBLING_ITEM item)
        {
            // Marked goods cannot be broken down, whatever their units or quantity.
            if (item.IS_KIZ)
            {
                this._message = "Нельзя проводить разукомплектацию маркированного товара";
                this._summaryMessage = "Нельзя проводить разукомплектацию маркированного товара";
            }
        }

    }
}

/*
 * Gives event handlers one cheque line: every goods property is read live from the wrapped
 * CHEQUE_ITEM, and a null item yields null strings or zero numbers. All constructors end in the
 * two-argument one, which wraps the owning cheque in a ChequeBEvent. Position comes either from an
 * explicit value or from the item's index in that cheque.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Событие по позиции чека: товар, цена, количество и суммы позиции; Cheque — чек позиции.
    /// </summary>
    public class ChequeItemBEvent : ArmBusinessEventArgs
    {
        /// <summary>
        /// Null unless the position constructor was used; when set, it replaces the index lookup in
        /// Position.
        /// </summary>
        private readonly ushort? _position;

        /// <summary>
        /// Takes the cheque from the item itself; a null item gives a null cheque.
        /// </summary>
        public ChequeItemBEvent(CHEQUE_ITEM item)
            : this(item, item != null ? item.Cheque : null)
        {
        }

        public ChequeItemBEvent(CHEQUE_ITEM item, CHEQUE cheque)
        {
            Item = item;
            // Cheque is always a new wrapper, even for a null cheque, so Cheque.Item can be read
            // without first checking Cheque.
            Cheque = new ChequeBEvent(cheque);
        }

        /// <param name="position">Номер позиции в чеке (с 1).</param>
        public ChequeItemBEvent(CHEQUE_ITEM item, ushort position)
            : this(item)
        {
            _position = position;
        }

        public CHEQUE_ITEM Item { get; private set; }

        /// <summary>Чек, в котором позиция.</summary>
        public ChequeBEvent Cheque { get; private set; }

        /// <summary>Номер позиции в чеке (с 1; 0 — позиции нет в чеке).</summary>
        public ushort Position
        {
            get
            {
                if (_position.HasValue)
                    return _position.Value;
                CHEQUE cheque = Cheque.Item;
                // IndexOf counts from zero and returns -1 for an absent item, so index 2 gives
                // position 3 and a missing item gives 0.
                return cheque != null && Item != null ? (ushort)(cheque.CHEQUE_ITEMS.IndexOf(Item) + 1) : (ushort)0;
            }
        }

        public string BarCode
        {
            get { return Item != null ? Item.BARCODE : null; }
        }

        /// <summary>Код товара.</summary>
        public string Code
        {
            get { return Item != null ? Item.CODE : null; }
        }

        public string Name
        {
            get { return Item != null ? Item.GOODS_NAME : null; }
        }

        public double Price
        {
            get { return Item != null ? (double)Item.PRICE : 0d; }
        }

        public decimal Quantity
        {
            get { return Item != null ? Item.QUANTITY : 0m; }
        }

        /// <summary>Сумма позиции со скидкой.</summary>
        public double Sum
        {
            get { return Item != null ? (double)Item.SUMM : 0d; }
        }

        /// <summary>Скидка на позицию.</summary>
        public double DiscountSum
        {
            get { return Item != null ? (double)Item.SUMM_DISCOUNT : 0d; }
        }

        public override string Description
        {
            get { return "Позиция чека"; }
        }
    }
}

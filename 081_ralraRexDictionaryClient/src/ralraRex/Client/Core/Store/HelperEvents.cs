/*
 * Event arguments for document quantities. One type reports a new quantity for a lot; the other
 * asks handlers to supply the quantity a lot should have.
 */
using System;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Client.Core.Store
{
    public class DocQuantityValueChangedEventArgs : EventArgs
    {
        private readonly DataRowItem _lot;
        private readonly int _quantity;

        public DataRowItem Lot
        {
            get { return this._lot; }
        }

        public int Quantity
        {
            get { return _quantity; }
        }

        public DocQuantityValueChangedEventArgs(DataRowItem lot, int quantity)
        {
            this._lot = lot;
            this._quantity = quantity;
        }
    }

    public class DocQuantityValueNeededEventArgs : EventArgs
    {
        private readonly DataRowItem _lot;
        private decimal? _value;

        public DataRowItem Lot
        {
            get { return this._lot; }
        }

        /// <summary>
        /// The last call wins when several handlers set a value. If no handler calls it, Quantity
        /// stays null, so the raising code in this assembly can tell "no answer" apart from zero.
        /// </summary>
        public void SetQuantity(decimal value)
        {
            _value = value;
        }

        internal decimal? Quantity
        {
            get { return _value; }
        }

        public DocQuantityValueNeededEventArgs(DataRowItem lot)
        {
            this._lot = lot;
        }
    }
}

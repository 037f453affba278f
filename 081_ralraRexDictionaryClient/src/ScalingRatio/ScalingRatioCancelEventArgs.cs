/*
 * Cancelable event data that also carries a goods id for the handler to set.
 */
using System;
using System.ComponentModel;

namespace ralraRex.Dictionary.Client.ScalingRatio
{
    public class ScalingRatioCancelEventArgs : CancelEventArgs
    {
        public Int64 IdGoods
        {
            get { return this._idGoods; }
            set { this._idGoods = value; }
        }

        private Int64 _idGoods;
    }
}

/*
 * Event data that carries the object just added to a correction list; ItemAdded passes the new
 * list element in it.
 */
namespace ralraRex.AssortmentPlan.Client
{
    using System;

    public class CorrectionItemAddEventArgs : EventArgs
    {
        private object _object;

        public CorrectionItemAddEventArgs(object value)
        {
            this._object = value;
        }

        public object Object
        {
            get
            {
                return this._object;
            }
            set
            {
                this._object = value;
            }
        }
    }
}

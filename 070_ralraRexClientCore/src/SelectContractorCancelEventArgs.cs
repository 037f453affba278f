/*
 * Cancelable event arguments that also carry a CONTRACTOR. The shorter constructors chain to the
 * full one, so Cancel defaults to false and Contractor defaults to null.
 */
using System.ComponentModel;

namespace ralraRex.Client.Core
{
    using ralraRex.Dictionary.BusinessObjects;

    public class SelectContractorCancelEventArgs : CancelEventArgs
    {
        public SelectContractorCancelEventArgs()
            : this(false, null)
        {
        }


        public SelectContractorCancelEventArgs(bool cancel)
            : this(cancel, null)
        {
        }


        public SelectContractorCancelEventArgs(bool cancel, CONTRACTOR contractor)
            : base(cancel)
        {
            this.Contractor = contractor;
        }


        /// <summary>
        /// A public mutable field, so a handler can replace the contractor after the arguments are
        /// built.
        /// </summary>
        public ralraRex.Dictionary.BusinessObjects.CONTRACTOR Contractor;
    }
}

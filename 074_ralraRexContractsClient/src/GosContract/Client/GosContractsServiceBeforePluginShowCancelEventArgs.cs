/*
 * Cancelable arguments whose nullable ids reach the service grid only when a handler sets them.
 */
namespace ralraRex.Contracts.Client.GosContract.Client
{
    using System;
    using System.ComponentModel;

    public class GosContractsServiceBeforePluginShowCancelEventArgs : CancelEventArgs
    {
        public Guid? IdGosContract { get; set; }

        public long? IdGoods { get; set; }
    }
}

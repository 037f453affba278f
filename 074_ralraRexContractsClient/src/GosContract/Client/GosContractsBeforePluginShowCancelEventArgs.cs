/*
 * Carries the supplier and goods ids that a BeforePluginShow handler can fill in, plus the
 * inherited Cancel flag.
 */
namespace ralraRex.Contracts.Client.GosContract.Client
{
    using System.ComponentModel;

    public class GosContractsBeforePluginShowCancelEventArgs : CancelEventArgs
    {
        public GosContractsBeforePluginShowCancelEventArgs()
        {
        }

        public GosContractsBeforePluginShowCancelEventArgs(IContractsDoc doc) : this()
        {
            this.CopyFromDoc(doc);
        }
        public long IdSupplier { get; set; }

        /// <summary>
        /// Stays 0 unless a handler sets it; ucGosContract ignores 0, so then no goods parameter is
        /// sent.
        /// </summary>
        public long RequiredIdGoods { get; set; }

        public void CopyFromDoc(IContractsDoc doc)
        {
            this.IdSupplier = doc.IdSupplier;
        }
    }
}

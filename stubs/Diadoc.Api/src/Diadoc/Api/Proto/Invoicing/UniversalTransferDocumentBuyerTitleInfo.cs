// Stand-in for the Diadoc SDK's UniversalTransferDocumentBuyerTitleInfo: the buyer's data of a UTD buyer's
// title.
using System.Collections.Generic;
using Diadoc.Api.Proto.Invoicing.Signers;

namespace Diadoc.Api.Proto.Invoicing
{
    public class UniversalTransferDocumentBuyerTitleInfo
    {
        public UniversalTransferDocumentBuyerTitleInfo()
        {
            Signers = new List<ExtendedSigner>();
        }

        public string DocumentCreator { get; set; }

        public string OperationContent { get; set; }

        public List<ExtendedSigner> Signers { get; private set; }
    }
}

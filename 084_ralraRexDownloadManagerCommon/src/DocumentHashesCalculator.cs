/*
 * Wraps the contract service's document-hash calculation as an exchanger step. Run calls
 * CalculateDocumentHashes on the service passed to the constructor, and any exception reaches the
 * caller.
 */
using System;
using ralraRex.Hosts;
using ralraRex.MetaData.Core;

namespace ralraRex.DownloadManager.Common  {
  class DocumentHashesCalculator : ILgotaExchanger {
    readonly LgotaContractService _service;

    public DocumentHashesCalculator(LgotaContractService service) {
      _service = service;
    }

    public string Name {
      get { return "Расчет КС"; }
    }

    public event EventHandler<LgotaExchangeNotifyEventArgs> Notify;

    void CalculateDocumentHashes() {
      _service.CalculateDocumentHashes();
    }

    public void Run() {
      CalculateDocumentHashes();
    }
  }
}

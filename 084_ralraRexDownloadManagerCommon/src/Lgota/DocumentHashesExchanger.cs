/*
 * Exchanges document checksums with the remote contract service. Local hashes from the stored
 * DocumentCrcTimestamp onward are converted and sent, the cursor moves to the last hash's
 * timestamp, and hashes the remote returns are converted back and saved locally. Run turns any
 * failure into a Notify message instead of throwing.
 */
using System;
using System.Linq;
using ralraRex.DownloadManager.Common.LgotaContractServiceReference;
using ralraRex.Hosts;
using ralraRex.MetaData.Core;

namespace ralraRex.DownloadManager.Common.Lgota {
  class DocumentHashesExchanger : ILgotaExchanger {
    readonly RemoteLgotaContractService _remote;
    readonly LgotaContractService _service;

    public DocumentHashesExchanger(LgotaContractService service, RemoteLgotaContractService remote) {
      _service = service;
      _remote = remote;
    }

    public string Name {
      get { return "Обмен КС"; }
    }

    public event EventHandler<LgotaExchangeNotifyEventArgs> Notify;

    void DocumentHashesExchange() {
      LgotaContractServiceDocumentHash[] hashes = _service.LoadDocumentHashes(_service.DocumentCrcTimestamp);

      // The call is made even for an empty local batch, so remote hashes can still be received
      // when nothing changed locally.
      DocumentHash[] hashesResult = _remote.DocumentHashesExchange(
          hashes.Select(DocumentHashConvert).ToArray());
      // The new cursor is the Timestamp of the last array element; hashes stamped 10, 11 and 12
      // set it to 12.
      if(hashes.Length > 0) {
        // The timestamp moves forward only after the remote exchange succeeds, so if that exchange
        // fails these hashes are sent again.
        _service.DocumentCrcTimestamp = hashes[hashes.Length - 1].Timestamp;
      }
      if(hashesResult.Length > 0) {
        _service.SaveDocumentHashes(
          hashesResult.Select(DocumentHashConvert).ToArray());
      }
    }

    /// <summary>
    /// These two overloads copy the same four fields in opposite directions, and the element type
    /// in each Select picks the overload.
    /// </summary>
    DocumentHash DocumentHashConvert(LgotaContractServiceDocumentHash hash) {
      var target = new DocumentHash {
        DocumentId = hash.DocumentId,
        DocumentType = hash.DocumentType,
        LgotaCrc = hash.LgotaCrc,
        PrinotoCrc = hash.PrinotoCrc,
      };
      return target;
    }

    LgotaContractServiceDocumentHash DocumentHashConvert(DocumentHash hash) {
      var target = new LgotaContractServiceDocumentHash {
        DocumentId = hash.DocumentId,
        DocumentType = hash.DocumentType,
        LgotaCrc = hash.LgotaCrc,
        PrinotoCrc = hash.PrinotoCrc,
      };
      return target;
    }

    void OnNotify(string message, params object[] args) {
      // Copying the handler into a local keeps a concurrent unsubscribe from nulling it between
      // the check and the call.
      var e = Notify;
      if (e != null) e(this, new LgotaExchangeNotifyEventArgs(message, args));
    }

    public void Run() {
      try {
        DocumentHashesExchange();
      } catch(Exception e) {
        // An error with no inner exception is reported with its own message.
        if (e.InnerException != null)
          OnNotify("{0}: {1}", e.Message, e.InnerException.Message);
        else
          OnNotify("{0}", e.Message);
      }
    }
  }
}

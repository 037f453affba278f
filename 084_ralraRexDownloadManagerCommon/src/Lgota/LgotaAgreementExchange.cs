/*
 * Runs the supplier-offer import as a named exchanger step. Run does work only when
 * GetSupplierOfferAndAgreement is enabled: it passes the configured client id to
 * SupplierOfferImport and raises Notify with any non-empty result. Import errors are caught and
 * turned into Notify messages instead of escaping.
 */
using System;
using ralraRex.Hosts;
using ralraRex.MetaData.Core;

namespace ralraRex.DownloadManager.Common.Lgota {
  class LgotaAgreementExchange : ILgotaExchanger {
    readonly LgotaExchange _lgotaExchange;
    readonly SupplierOfferImport _supplierOfferImport;
    readonly RemoteLgotaContractService _remote;
    readonly LgotaContractService _service;
    readonly LgotaRecipeServiceSettings _settings;

    public LgotaAgreementExchange(LgotaExchange lgotaExchange, LgotaContractService service, RemoteLgotaContractService remote, LgotaRecipeServiceSettings settings) {
      _lgotaExchange = lgotaExchange;
      _service = service;
      _remote = remote;
      _settings = settings;
      // The importer shares the remote service given to this constructor.
      _supplierOfferImport = new SupplierOfferImport(_remote);
    }

    public string Name {
      get { return "Agreement"; }
    }

    public event EventHandler<LgotaExchangeNotifyEventArgs> Notify;

    void ImportSupplierOffer() {
      try {
        string res = _supplierOfferImport.Import(_settings.ClientId);
        if(!string.IsNullOrEmpty(res))
          OnNotify(res);
      } catch(RemoteLgotaServiceException e) {
        Logger.InfoException(e);
        OnNotify("{0}: {1}", e.Message, e.InnerException != null ? e.InnerException.Message : string.Empty);
      } catch(Exception e) {
        // Any other error is reported with its message, its stack trace and the inner exception's
        // stack trace.
        OnNotify("{0}: {1}", string.Format("Ошибка: {0}\n{1}", e.Message, e.StackTrace), e.InnerException != null ? e.InnerException.StackTrace : string.Empty);
      }
    }

    void OnNotify(string message, params object[] args) {
      var e = Notify;
      if (e != null) e(this, new LgotaExchangeNotifyEventArgs(message, args));
    }

    public void Run() {
      if(_settings.GetSupplierOfferAndAgreement) {
        ImportSupplierOffer();
      }
    }
  }
}

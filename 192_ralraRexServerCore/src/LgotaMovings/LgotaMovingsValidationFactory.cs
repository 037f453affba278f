/*
 * Creates the error and warning objects for movement validation and hands each one the grants
 * configuration and two id-lookup delegates. Stores, contractors and the configuration are each
 * loaded lazily on first use. Each is then kept for the factory's lifetime, so every validation
 * made through one factory sees the same snapshot. Later database changes are not picked up. The
 * lookups return null for unknown ids. For a source store, that makes the validator return an
 * empty message.
 */
using System.Collections.Generic;

using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.Server.Core.LgotaMovings.Validation;

using System;
using System.Linq;

namespace ralraRex.Server.Core.LgotaMovings
{
  public class LgotaMovingsValidationFactory
  {
    public LgotaMovingsValidationFactory()
    {
      // Lazy with a factory delegate uses the thread-safe default mode, so the store list is
      // fetched at most once even under concurrent use. ToDictionary throws if two stores share an
      // ID_STORE.
      _stores = new Lazy<Dictionary<long, STORE>>(() =>
      {
        var storeBL = new STORE_BL();
        var storeList = storeBL.GetAll();
        return storeList.ToDictionary(s => s.ID_STORE, s => s);
      });

      _contractors = new Lazy<Dictionary<long, CONTRACTOR>>(() =>
      {
        var contractorBL = new CONTRACTOR_BL();
        var contractors = contractorBL.GetAll();
        return contractors.ToDictionary(s => s.ID_CONTRACTOR, s => s);
      });

      // LoadFromDb can return null. Lazy caches that null, and the validator then reports the
      // missing system option instead of checking rules.
      _movingConfiguration = new Lazy<MovingGrantsConfiguration>(MovingGrantsConfiguration.LoadFromDb);
    }

    public LgotaMovingsValidationError CreateError(long idStoreFrom, long idStoreTo, long idContractorTo)
    {
      return new LgotaMovingsValidationError(idStoreFrom, idStoreTo, idContractorTo, _movingConfiguration.Value, GetStore, GetContractor);
    }

    public LgotaMovingsValidationWarning CreateWarning(long idStoreFrom, long idStoreTo, long idContractorTo)
    {
      return new LgotaMovingsValidationWarning(idStoreFrom, idStoreTo, idContractorTo, _movingConfiguration.Value, GetStore, GetContractor);
    }

    /// <summary>
    /// A move between two stores: the receiving contractor is the destination store's own.
    /// </summary>
    public LgotaMovingsValidationError CreateError(long idStoreFrom, long idStoreTo)
    {
      // Contractor id 0 is only used when the destination store cannot be resolved. In that case
      // the lookup returns null unless a contractor with id 0 exists.
      return CreateError(idStoreFrom, idStoreTo, 0);
    }

    public LgotaMovingsValidationWarning CreateWarning(long idStoreFrom, long idStoreTo)
    {
      return CreateWarning(idStoreFrom, idStoreTo, 0);
    }

    private CONTRACTOR GetContractor(long id)
    {
      CONTRACTOR contractor;
      // Returns null rather than throwing for an unknown id. The validator relies on that to skip
      // the rule check.
      return _contractors.Value.TryGetValue(id, out contractor) ? contractor : null;
    }

    private STORE GetStore(long id)
    {
      STORE storeRec;
      return _stores.Value.TryGetValue(id, out storeRec) ? storeRec : null;
    }

    private readonly Lazy<Dictionary<long, CONTRACTOR>> _contractors;
    private readonly Lazy<MovingGrantsConfiguration> _movingConfiguration;
    private readonly Lazy<Dictionary<long, STORE>> _stores;
  }
}

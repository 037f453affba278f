/*
 * Holds two lookups for the lifetime of one instance: whether the recipe service is installed and
 * which stores serve preferential prescriptions. Each is computed on first use and never refreshed
 * afterwards.
 */
using ralraRex.ARMCommon.Log;
using System;
using System.Collections.Generic;

namespace ralraRex.ARMCasherNew
{
    class LgotaStoresCache
    {
        private bool?                 _isLgotaRecipeServiceInstalled;
        private Dictionary<long, bool> _lgotaStores  = null;

        public bool IsLgotaRecipeServiceInstalled
        {
            get
            {
                if (!_isLgotaRecipeServiceInstalled.HasValue)
                {
                    try
                    {
                        // The check runs through AsyncWrapper with its default timeout. Any
                        // failure is logged and cached as false, so it isn't retried.
                        _isLgotaRecipeServiceInstalled = AsyncWrapper.InvokeAync(() => LgotaRecipeManager.IsLgotaRecipeServiceInstalled(), AsyncWrapper.DefaultTimeout);
                    }
                    catch (Exception e)
                    {
                        ARMLogger.Error(e.Message);
                        ARMLogger.Error(e.ToString());
                        _isLgotaRecipeServiceInstalled = false;
                    }
                }
                return _isLgotaRecipeServiceInstalled.Value;
            }
        }

        public bool Contains(long idStore)
        {
            // The store list is loaded on the first call into a local dictionary and assigned only
            // when complete. A duplicate id from GetLgotaStores would make Add throw.
            if (_lgotaStores == null)
            {
                var lgotaStores = new Dictionary<long, bool>();
                var stores = LgotaRecipeManager.GetLgotaStores();
                foreach (var store in stores)
                    lgotaStores.Add(store, true);
                _lgotaStores = lgotaStores;
            }
            return _lgotaStores.ContainsKey(idStore);
        }
    }
}

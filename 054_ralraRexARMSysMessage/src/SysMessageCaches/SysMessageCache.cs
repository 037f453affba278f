/*
 * Lazily serves a string-to-string dictionary of system messages from a shared cache manager under
 * one fixed key: GetCache returns the cached dictionary if present, otherwise calls SetCache to
 * load it through SysMessageCacheBL, store it, and read it back.
 */
using ralraRex.ARMCacheManager.Interfaces;
using ralraRex.ARMCommon.Log;
using System.Collections.Generic;

namespace ralraRex.ARMSysMessage.SysMessageCaches
{
	public class SysMessageCache : ICache<Dictionary<string, string>>
	{
		#region Fields
		private const string Name = @"SysMessageCache";

		private readonly ICacheManager _cacheManager;
		#endregion

		public SysMessageCache(ICacheManager cacheManager)
		{
			_cacheManager = cacheManager;
		}

		public Dictionary<string, string> GetCache()
		{
			var item = new Dictionary<string, string>();
			// The out parameter always overwrites the empty dictionary created above.
			if (_cacheManager.TryGetValue(Name, out item))
			{
				return item;
			}

			SetCache();
			// The result of this second lookup is not checked.
			_cacheManager.TryGetValue(Name, out item);
			return item;
		}

		public void SetCache()
		{
			ARMLogger.Debug("Загрузка SysMessage.Values в кэш.");
			var currencyCache = new SysMessageCacheBL().LoadSysMessageCache();
			_cacheManager.Set(Name, currencyCache);
			ARMLogger.Debug("Загрузка SysMessage.Values в кэш завершена.");
		}
	}
}

using System.Collections.Generic;

namespace ralraRex.Hosts
{
	/// <summary>
	/// Settings edited in memory over other settings: values set or deleted here are kept until
	/// SaveSettings writes them to the settings beneath, or ResetSettings drops them.
	/// </summary>
	public class CachedAppSettings : IAppSettings
	{
		private readonly IAppSettings _settings;
		// Pending changes by key; a null value marks a deleted key.
		private readonly Dictionary<string, string> _changes = new Dictionary<string, string>();

		public CachedAppSettings(IAppSettings settings)
		{
			_settings = settings;
		}

		public string[] Keys
		{
			get
			{
				var keys = new List<string>(_settings.Keys);
				foreach (var change in _changes)
				{
					if (change.Value == null)
						keys.Remove(change.Key);
					else if (!keys.Contains(change.Key))
						keys.Add(change.Key);
				}
				return keys.ToArray();
			}
		}

		public string GetValue(string key)
		{
			string value;
			if (_changes.TryGetValue(key, out value))
				return value;
			return _settings.GetValue(key);
		}

		public void SetValue(string key, string value)
		{
			_changes[key] = value ?? string.Empty;
		}

		public void DeleteKey(string key)
		{
			_changes[key] = null;
		}

		public void SaveSettings()
		{
			foreach (var change in _changes)
			{
				if (change.Value == null)
					_settings.DeleteKey(change.Key);
				else
					_settings.SetValue(change.Key, change.Value);
			}
			_changes.Clear();
		}

		public void ResetSettings()
		{
			_changes.Clear();
		}
	}
}

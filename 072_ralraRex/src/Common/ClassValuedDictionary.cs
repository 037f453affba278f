/*
 * Dictionary whose indexer returns null for a missing key instead of throwing, since TValue is a
 * class and its default is null; the indexer is declared with new, so calls made through a base
 * Dictionary reference keep the throwing behaviour.
 */
using System.Collections.Generic;

namespace ralraRex.Common
{
	/// <summary>
	/// Summary description for ClassValuedDictionary.
	/// </summary>
	public class ClassValuedDictionary<TKey, TValue> : Dictionary<TKey, TValue>
		where TValue : class
	{
		public new TValue this[TKey key]
		{
			get
			{
				TValue val = default(TValue);
				this.TryGetValue(key, out val);
				return val;
			}
			set
			{
				base[key] = value;
			}
		}
	}
}

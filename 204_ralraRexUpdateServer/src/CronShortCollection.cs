/*
 * Collects CronShort items in a list, alongside a CronShortRule that is fixed at construction.
 * Add, Remove and Clear change the list without checking items against the rule. Enumeration and
 * indexing expose the list in insertion order.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace ralraRex.UpdateServer
{
	[Serializable]
	class CronShortCollection : ICollection<CronShort>
	{
		private readonly CronShortRule _rule;
		private readonly List<CronShort> _list;
		public CronShortCollection(CronShortRule rule)
		{
			_list = new List<CronShort>();
			_rule = rule;
		}

		public CronShortRule Rule
		{
			get { return _rule; }
		}

		public IEnumerator<CronShort> GetEnumerator()
		{
			return _list.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public void Add(CronShort item)
		{
			_list.Add(item);
		}

		public void Clear()
		{
			_list.Clear();
		}

		public bool Contains(CronShort item)
		{
			return _list.Contains(item);
		}

		public void CopyTo(CronShort[] array, int arrayIndex)
		{
			_list.CopyTo(array, arrayIndex);
		}

		public bool Remove(CronShort item)
		{
			return _list.Remove(item);
		}

		public int Count
		{
			get { return _list.Count; }
		}

		/// <summary>
		/// False because Add, Remove and Clear all modify the list.
		/// </summary>
		public bool IsReadOnly
		{
			get { return false; }
		}

		/// <summary>
		/// Read-only positional access; an index out of range throws as List does.
		/// </summary>
		public CronShort this[int index]
		{
			get { return _list[index]; }
		}
	}
}

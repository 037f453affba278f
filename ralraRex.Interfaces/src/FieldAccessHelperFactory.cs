/*
 * Caches one reflective member accessor per type, built on first request and then shared. Each
 * accessor maps a name to a field (of any visibility, searched up the base types) or else to a
 * public property without index, and caches that lookup per name. GetValue and SetValue go through
 * it: an unknown name reads as null and is not written.
 */
using System;
using System.Collections;
using System.Reflection;

namespace ralraRex.Interfaces
{
	/// <summary>
	/// Gives the field access helper of a type; one helper is built per type and shared.
	/// </summary>
	public static class FieldAccessHelperFactory
	{
		private static readonly Hashtable helpers = new Hashtable();

		public static IFieldAccessHelper Create(Type type)
		{
			if (type == null)
				throw new ArgumentNullException("type");
			// Both lookup and insert happen under this lock, so two threads asking for one type
			// get the same helper.
			lock (helpers)
			{
				IFieldAccessHelper helper = helpers[type] as IFieldAccessHelper;
				if (helper == null)
				{
					helper = new FieldAccessHelper(type);
					helpers[type] = helper;
				}
				return helper;
			}
		}

		private class FieldAccessHelper : IFieldAccessHelper
		{
			private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

			private readonly Type type;
			private readonly Hashtable members = new Hashtable();

			public FieldAccessHelper(Type type)
			{
				this.type = type;
			}

			/// <summary>
			/// The field of that name, looked for on the type and then on its base types; else the
			/// public property of that name.
			/// </summary>
			private MemberInfo Find(string name)
			{
				lock (members)
				{
					if (members.ContainsKey(name))
						return (MemberInfo)members[name];
					MemberInfo member = null;
					// DeclaredOnly means each base type must be searched separately; the first
					// match wins, so a derived field hides a base field of the same name.
					for (Type t = type; t != null && member == null; t = t.BaseType)
						member = t.GetField(name, Flags);
					if (member == null)
					{
						PropertyInfo property = type.GetProperty(name, BindingFlags.Instance | BindingFlags.Public);
						// Indexers are skipped because GetValue and SetValue pass no index
						// arguments.
						if (property != null && property.GetIndexParameters().Length == 0)
							member = property;
					}
					// A miss is cached as null too; the ContainsKey check above then returns it
					// without searching again.
					members[name] = member;
					return member;
				}
			}

			public object GetValue(object obj, string name)
			{
				MemberInfo member = Find(name);
				if (member is FieldInfo)
					return ((FieldInfo)member).GetValue(obj);
				if (member is PropertyInfo && ((PropertyInfo)member).CanRead)
					return ((PropertyInfo)member).GetValue(obj, null);
				return null;
			}

			public void SetValue(object obj, string name, object value)
			{
				MemberInfo member = Find(name);
				if (member is FieldInfo)
					((FieldInfo)member).SetValue(obj, value);
				else if (member is PropertyInfo && ((PropertyInfo)member).CanWrite)
					((PropertyInfo)member).SetValue(obj, value, null);
			}
		}
	}
}

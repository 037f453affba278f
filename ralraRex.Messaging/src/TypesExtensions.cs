using System;
using System.Linq;

namespace ralraRex.Messaging
{
	/// <summary>
	/// Readable type names (for logger names and messages): generic arguments are written out,
	/// e.g. "RabbitQueue&lt;ReserveRequestMessage&gt;".
	/// </summary>
	public static class TypesExtensions
	{
		/// <summary>
		/// The type's name with its generic arguments; with fullName the namespaces are kept.
		/// </summary>
		public static string ExplainName(this Type type, bool fullName = true)
		{
			if (type == null)
				throw new ArgumentNullException("type");
			string name = fullName && type.Namespace != null && !type.IsGenericParameter ? type.Namespace + "." + GetOwnName(type) : GetOwnName(type);
			if (!type.IsGenericType)
				return name;
			return name + "<" + string.Join(", ", type.GetGenericArguments().Select(t => t.ExplainName(fullName))) + ">";
		}

		private static string GetOwnName(Type type)
		{
			string name = type.Name;
			int tick = name.IndexOf('`');
			if (tick >= 0)
				name = name.Substring(0, tick);
			if (type.IsNested && !type.IsGenericParameter)
				name = GetOwnName(type.DeclaringType) + "+" + name;
			return name;
		}
	}
}

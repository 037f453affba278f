/*
 * Null-tolerant string helpers: Trim passes null through, and NotNull turns null into an empty
 * string.
 */
using System;

namespace ralraRex.RegReestr.BusinessObjects
{
	public class StringUtils
	{
		public static string Trim(string value)
		{
			if (value == null)
				return value;

			return value.Trim();
		}

		public static string NotNull(string value)
		{
			return value ?? string.Empty;
		}
	}
}

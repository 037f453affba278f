using System;

namespace ralraRex.CommonEx.Base.BlUtils
{
	/// <summary>
	/// Values as literals of the SQL text the business logic builds (e.g. the arguments of a
	/// stored procedure call).
	/// </summary>
	public static class BlUtils
	{
		/// <summary>
		/// The global id as a quoted SQL literal, e.g. '0f8fad5b-d9cb-469f-a165-70867728950e'.
		/// </summary>
		public static string GuidToString(this Guid value)
		{
			return "'" + value.ToString() + "'";
		}

		/// <summary>
		/// As above; NULL for no id.
		/// </summary>
		public static string GuidToString(this Guid? value)
		{
			return value.HasValue ? GuidToString(value.Value) : "NULL";
		}

		/// <summary>
		/// The flag as an SQL bit literal: 1 or 0.
		/// </summary>
		public static string Bool2String(bool value)
		{
			return value ? "1" : "0";
		}
	}
}

using System;

namespace ralraRex.Interfaces
{
	/// <summary>
	/// How the data layer sees empty values: null, DBNull, DateTime.MinValue and Guid.Empty stand
	/// for a database NULL.
	/// </summary>
	public static class ObjectExtensions
	{
		public static bool ValueIsNull(this object value)
		{
			if (value == null || value is DBNull)
				return true;
			if (value is DateTime)
				return (DateTime)value == DateTime.MinValue;
			if (value is Guid)
				return (Guid)value == Guid.Empty;
			return false;
		}

		/// <summary>
		/// The value to put into a command parameter: DBNull.Value for an empty value, else the
		/// value itself.
		/// </summary>
		public static object ParamValue(this object value)
		{
			return value.ValueIsNull() ? DBNull.Value : value;
		}
	}
}

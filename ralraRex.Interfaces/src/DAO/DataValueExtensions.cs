namespace ralraRex.Interfaces.DAO
{
	/// <summary>
	/// Conversions of a data value as extension methods (null and DBNull give the default).
	/// </summary>
	public static class DataValueExtensions
	{
		public static string GetString(this object value)
		{
			return Utils.GetString(value);
		}
	}
}

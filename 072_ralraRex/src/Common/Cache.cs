namespace ralraRex.Common
{
	/// <summary>
	/// Holds one object for everyone who shares the instance (a static field): AddObject puts it
	/// in, in place of the one held; GetObject gives it back, null before the first AddObject.
	/// </summary>
	public class Cache
	{
		private readonly object sync = new object();
		private object value;

		public object GetObject()
		{
			lock (sync)
				return value;
		}

		public void AddObject(object obj)
		{
			lock (sync)
				value = obj;
		}
	}
}

using System;

namespace ralraRex.Interfaces
{
	/// <summary>
	/// Says whether a loader loads the assembly late, and after how many milliseconds.
	/// </summary>
	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
	public class AssemblyDelayLoadAttribute : Attribute
	{
		private readonly bool delayLoad;
		private readonly int delay;

		public AssemblyDelayLoadAttribute(bool delayLoad, int delay)
		{
			this.delayLoad = delayLoad;
			this.delay = delay;
		}

		public bool DelayLoad
		{
			get { return delayLoad; }
		}

		/// <summary>
		/// Задержка загрузки, мс.
		/// </summary>
		public int Delay
		{
			get { return delay; }
		}
	}
}

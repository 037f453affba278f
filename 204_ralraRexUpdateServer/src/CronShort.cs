using System;

namespace ralraRex.UpdateServer
{
	/// <summary>
	/// Один элемент поля расписания: значения от From до To с шагом Step.
	/// </summary>
	[Serializable]
	class CronShort
	{
		private readonly int _from;
		private readonly int _to;
		private readonly int _step;

		public CronShort(int from, int to, int step)
		{
			_from = from;
			_to = to;
			_step = step;
		}

		public bool Test(int value)
		{
			return value >= _from && value <= _to && (value - _from) % _step == 0;
		}
	}
}

using System;

namespace ralraRex.Dictionary.BusinessObjects
{
	/// <summary>
	/// Часы работы в один день недели (1 - понедельник ... 7 - воскресенье): время работы и
	/// перерыва строками вида "9:00"; пустое время работы - выходной.
	/// </summary>
	[Serializable]
	public class WorkingHours
	{
		public byte DayOfWeek { get; set; }

		public string WorkTimeFrom { get; set; }

		public string WorkTimeTo { get; set; }

		public string BreakTimeFrom { get; set; }

		public string BreakTimeTo { get; set; }
	}
}

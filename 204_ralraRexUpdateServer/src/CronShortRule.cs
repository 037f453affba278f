/*
 * Describes one schedule field by a name used in error messages and an inclusive range. It turns
 * field text into a CronShortCollection of CronShort(from, to, step) entries. The five static
 * instances are the fields of CronExpression in order.
 */
using System;

namespace ralraRex.UpdateServer
{
	/// <summary>
	/// Допустимые значения одного поля расписания (минуты, часы, дни, месяцы, дни недели).
	/// </summary>
	[Serializable]
	class CronShortRule
	{
		public static readonly CronShortRule Minute = new CronShortRule("минуты", 0, 59);
		public static readonly CronShortRule Hour = new CronShortRule("часы", 0, 23);
		public static readonly CronShortRule Day = new CronShortRule("день месяца", 1, 31);
		public static readonly CronShortRule Month = new CronShortRule("месяц", 1, 12);
		public static readonly CronShortRule DayOfWeek = new CronShortRule("день недели", 0, 6);

		private readonly string _name;
		private readonly int _min;
		private readonly int _max;

		public CronShortRule(string name, int min, int max)
		{
			_name = name;
			_min = min;
			_max = max;
		}

		public string Name { get { return _name; } }
		public int Min { get { return _min; } }
		public int Max { get { return _max; } }

		/// <summary>
		/// Разбор поля: список через запятую из "*", "N", "N-M", каждое с необязательным шагом "/S".
		/// </summary>
		public CronShortCollection Parse(string field)
		{
			var result = new CronShortCollection(this);
			foreach (var part in field.Split(','))
			{
				var range = part;
				// Without "/S" the step is 1; a step must be at least 1, so "/0" throws
				// FormatException.
				var step = 1;
				var slash = range.IndexOf('/');
				if (slash >= 0)
				{
					step = ParseValue(range.Substring(slash + 1), 1, int.MaxValue);
					range = range.Substring(0, slash);
				}
				int from, to;
				if (range == "*")
				{
					from = _min;
					to = _max;
				}
				else
				{
					var dash = range.IndexOf('-');
					from = ParseValue(dash >= 0 ? range.Substring(0, dash) : range, _min, _max);
					// The upper bound is parsed with the lower bound as its minimum. In hours,
					// "10-20" gives from 10 and to 20, "20-10" throws, and a single "7" gives from
					// = to = 7.
					to = dash >= 0 ? ParseValue(range.Substring(dash + 1), from, _max) : from;
				}
				result.Add(new CronShort(from, to, step));
			}
			return result;
		}

		private int ParseValue(string text, int min, int max)
		{
			int value;
			// Non-numeric text throws FormatException naming the field, and so does an empty part
			// such as the one between the commas of "1,,2" or a value outside the allowed range.
			if (!int.TryParse(text, out value) || value < min || value > max)
				throw new FormatException(string.Format("Неверное значение '{0}' в поле расписания '{1}'", text, _name));
			return value;
		}
	}
}

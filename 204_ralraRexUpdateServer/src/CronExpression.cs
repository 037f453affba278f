/*
 * Holds a parsed five-field schedule and checks whether a given time falls on it. Parse splits the
 * text on spaces or tabs and parses each field with the matching CronShortRule. It keeps the
 * original text for Expression and ToString. Test then requires every field to contain the
 * corresponding value of the time.
 */
using System;
using System.Linq;

namespace ralraRex.UpdateServer
{
	/// <summary>
	/// Расписание задания в виде cron: "минуты часы день месяц день_недели".
	/// Время подходит, когда подходят все пять полей.
	/// </summary>
	[Serializable]
	public class CronExpression
	{
		public const string EveryMinute = "* * * * *";

		/// <summary>
		/// 31 февраля не бывает: такое расписание никогда не наступает.
		/// </summary>
		public const string Never = "0 0 31 2 *";

		private readonly string _expression;
		private readonly CronShortCollection[] _fields;

		private CronExpression(string expression, CronShortCollection[] fields)
		{
			_expression = expression;
			_fields = fields;
		}

		public string Expression
		{
			get { return _expression; }
		}

		public static CronExpression Parse(string expression)
		{
			if (expression == null)
				throw new ArgumentNullException("expression");
			// RemoveEmptyEntries lets several spaces or tabs separate fields; any count other than
			// five throws FormatException.
			var parts = expression.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			var rules = new[] { CronShortRule.Minute, CronShortRule.Hour, CronShortRule.Day, CronShortRule.Month, CronShortRule.DayOfWeek };
			if (parts.Length != rules.Length)
				throw new FormatException(string.Format("Расписание '{0}' должно состоять из пяти полей", expression));
			var fields = new CronShortCollection[rules.Length];
			for (var i = 0; i < rules.Length; i++)
				fields[i] = rules[i].Parse(parts[i]);
			return new CronExpression(expression, fields);
		}

		public bool Test(DateTime time)
		{
			// Values are taken in field order; DayOfWeek counts Sunday as 0, which fits the 0-6
			// range of the day-of-week rule.
			var values = new[] { time.Minute, time.Hour, time.Day, time.Month, (int)time.DayOfWeek };
			for (var i = 0; i < _fields.Length; i++)
			{
				var value = values[i];
				// A field matches if any of its entries accepts the value, and the first field
				// that does not match ends the check with false.
				if (!_fields[i].Any(e => e.Test(value)))
					return false;
			}
			return true;
		}

		public override string ToString()
		{
			return _expression;
		}
	}
}

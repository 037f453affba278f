using System;

namespace ralraRex.ActReturn.BusinessObjects
{
	/// <summary>
	/// A return reason with its stored code and its display text; the edit form lists one per
	/// ReturnReason value and compares the selected item with reasons and with other descriptions.
	/// </summary>
	public class ReturnReasonDescription
	{
		/// <summary>
		/// The reason a new act starts with and the one used when none is selected.
		/// </summary>
		public static readonly ReturnReason Default = ReturnReason.Other;

		private readonly ReturnReason reason;

		public ReturnReasonDescription(ReturnReason reason)
		{
			this.reason = reason;
		}

		public ReturnReason Reason
		{
			get { return reason; }
		}

		/// <summary>
		/// The code stored in REASON_CODE ("OTHER" for ReturnReason.Other).
		/// </summary>
		public string Code
		{
			get { return GetCode(reason); }
		}

		public string Description
		{
			get
			{
				switch (reason)
				{
					case ReturnReason.Other:
						return "Прочее";
					default:
						return reason.ToString();
				}
			}
		}

		private static string GetCode(ReturnReason value)
		{
			return value.ToString().ToUpperInvariant();
		}

		/// <summary>
		/// Finds the reason whose code is <paramref name="code"/> (case-insensitive). An empty or
		/// unknown code gives false and the default reason.
		/// </summary>
		public static bool Parse(string code, out ReturnReason result)
		{
			if (!String.IsNullOrEmpty(code))
			{
				foreach (ReturnReason value in Enum.GetValues(typeof(ReturnReason)))
				{
					if (String.Equals(GetCode(value), code.Trim(), StringComparison.OrdinalIgnoreCase))
					{
						result = value;
						return true;
					}
				}
			}
			result = Default;
			return false;
		}

		/// <summary>
		/// Equal to another description of the same reason and to the boxed reason itself, so a
		/// combo box holding descriptions can select either.
		/// </summary>
		public override bool Equals(object obj)
		{
			var other = obj as ReturnReasonDescription;
			if (other != null)
				return other.reason == reason;
			if (obj is ReturnReason)
				return (ReturnReason)obj == reason;
			return false;
		}

		public override int GetHashCode()
		{
			return reason.GetHashCode();
		}

		public override string ToString()
		{
			return Description;
		}
	}
}

using System;
using ralraRex.MetaData;
using ralraRex.MetaData.Server;

namespace ralraRex.Hosts
{
	/// <summary>
	/// The state of a preferential recipe (series\number) as the recipe service reports it: its
	/// code, the note that goes with it and when the state last changed.
	/// </summary>
	[Serializable]
	public class LgotaRecipeStatus
	{
		[XmlProperty]
		[DataProperty]
		public string SeriaNumber { get; set; }

		[XmlProperty]
		[DataProperty]
		public LgotaRecipeStatusCode Code { get; set; }

		[XmlProperty]
		[DataProperty]
		public string Note { get; set; }

		[DataProperty]
		public DateTime DateModifiedState { get; set; }

		public static LgotaRecipeStatus Create(string seriaNumber, LgotaRecipeStatusCode code)
		{
			return Create(seriaNumber, code, null);
		}

		public static LgotaRecipeStatus Create(string seriaNumber, LgotaRecipeStatusCode code, string note)
		{
			return new LgotaRecipeStatus { SeriaNumber = seriaNumber, Code = code, Note = note };
		}

		/// <summary>
		/// The code as the recipe service names it: the name of the enum member.
		/// </summary>
		public static string GetStatusCode(LgotaRecipeStatusCode code)
		{
			return code.ToString();
		}

		public override string ToString()
		{
			return string.Format("{0}: {1}", SeriaNumber, EnumDescriptionAttribute.GetEnumDescription(Code));
		}
	}
}

using System;

namespace ralraRex.Hosts
{
	/// <summary>
	/// Which patient's recipes the recipe service is asked for: by the patient's id in the
	/// service, SNILS or the privilege document, with or without the expired ones.
	/// </summary>
	[Serializable]
	public class LgotaRecipePatientParam
	{
		public string ExtId { get; set; }

		public string Snils { get; set; }

		public string Credential { get; set; }

		public bool ShowExpired { get; set; }
	}
}

using System;
using System.Collections.Generic;

namespace ralraRex.Dictionary.BusinessObjects
{
	/// <summary>
	/// Список мотиваций контрагента, хранимый XML-ом в CONTRACTOR.BONUSES.
	/// </summary>
	[Serializable]
	public class CONTRACTOR_BONUSES
	{
		private List<CONTRACTOR_BONUS> bonuses = new List<CONTRACTOR_BONUS>();

		public List<CONTRACTOR_BONUS> BONUSES
		{
			get { return bonuses; }
			set { bonuses = value; }
		}
	}
}

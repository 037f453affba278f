/*
 * Exposes the value list of an enumeration group by passing each call to its own
 * EnumerationValue_DALC, which is also returned to the base class as the main data accessor.
 */
using System.Collections;

using ralraRex.BusinessObjects;
using ralraRex.Common;
using ralraRex.Interfaces;

namespace ralraRex.Server.Core
{
	[DisplayNameEx("Значение перечисления")]
	[BLCategory("Системные")]
	public class EnumerationValue_BL : BusinessLogicBase, IEnumerationValue_BL
	{
		#region IEnumerationValue_BL Members

		EnumerationValue_DALC dalc = new EnumerationValue_DALC();

		public ArrayList List(EEnumerationGroup group)
		{
			return this.dalc.List(group);
		}

		#endregion
		public override DALCBase mainDALC 
		{
			get { return this.dalc; }
		}
	}
}

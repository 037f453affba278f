/*
 * A serializable holder for three separate totals (all, binded and imported) that callers set and
 * read freely; the class enforces no relation between them.
 */
using System;

namespace ExtRefSystemExport.BusinessObjects
{
	[Serializable]
	public class COUNTS
	{
		private long all;
		private long binded;
		private long imported;

		public long ALL
		{
			get
			{
				return all;
			}
			set
			{
				all = value;
			}
		}

		public long BINDED
		{
			get
			{
				return binded;
			}
			set
			{
				binded = value;
			}
		}

		public long IMPORTED
		{
			get
			{
				return imported;
			}
			set
			{
				imported = value;
			}
		}
	}
}

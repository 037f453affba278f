/*
 * Orders FieldView objects by ascending FieldIndex, using the index's own CompareTo.
 */
using ralraRex.MetaData.Client.Report;
using System.Collections.Generic;

namespace ralraRex.Client.Core.TCD.Gardelia
{
	internal class FieldViewCompareIndexes : IComparer<FieldView>
	{
		public int Compare(FieldView x, FieldView y)
		{
			return x.FieldIndex.CompareTo(y.FieldIndex);
		}
	}
}

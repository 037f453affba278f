/*
 * Adapts SSTFile to IReestrPriceFile by translating the base line location. Header lines report
 * Header, and every other location reports Body.
 */
using ralraRex.ImportReestrPrice.BusinessObjects;
using ralraRex.CommonEx.DataAccess;

namespace ralraRex.ImportReestrPrice.Client
{
	public class SSTFileEx : SSTFile, IReestrPriceFile
	{
		#region IData Members

		public bool HasMoreData()
		{
			return base.hasMoreData();
		}

		public LineLocation ReadLine()
		{
			SSTColumnLocation location = base.ReadLine();

			switch (location)
			{
				case SSTColumnLocation.Header:
					return LineLocation.Header;
				default:
					return LineLocation.Body;
			}
		}
		#endregion
	}
}

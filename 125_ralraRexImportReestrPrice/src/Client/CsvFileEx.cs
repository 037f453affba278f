/*
 * Adapts CSVFile to IReestrPriceFile by passing calls to the base cursor and reporting every line
 * as a body line.
 */
using ralraRex.ImportReestrPrice.BusinessObjects;
using ralraRex.CommonEx.DataAccess;

namespace ralraRex.ImportReestrPrice.Client
{
	public class CSVFileEx : CSVFile, IReestrPriceFile
	{
		#region IData Members

		public bool HasMoreData()
		{
			return base.HasMoreData();
		}

		public LineLocation ReadLine()
		{
			base.ReadLine();

			return LineLocation.Body;
		}
		#endregion
	}
}

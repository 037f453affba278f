/*
 * Sets up the exchange steps for AU.txt: rows pass through unchanged, are bulk-loaded into the #au
 * temp table, and ALRAREL_AU_UPDATE is then run on them.
 */
using ralraRex.MetaData.Server;
using System.Data.SqlClient;

namespace ralraRex.UpdateServer.Tasks.GarvoZo
{
	internal class AUProcessor : ExchangeFileProcessor<AU>
	{
		public AUProcessor(string url, string sessionFolder)
			: base(url, sessionFolder)
		{

		}

		protected override string ProcessName
		{
			get { return "Загрузка аптечных учреждений"; }
		}

		protected override string FileName
		{
			get { return "AU.txt"; }
		}

		/// <summary>
		/// AU rows need no defaults filled in before loading, so each item is returned as read.
		/// </summary>
		protected override AU Transform(AU t)
		{
			return t;
		}

		protected override string TempTableName
		{
			get { return "#au"; }
		}

		protected override string UpdateProc
		{
			get { return "ALRAREL_AU_UPDATE"; }
		}
	}
}

/*
 * Sets up the exchange steps for Goods.txt, loading rows into #goods and then running
 * ALRAREL_GOODS_UPDATE. Transform fills in defaults before the rows reach the non-null columns.
 */
using System;
using ralraRex.MetaData.Server;
using System.Data.SqlClient;

namespace ralraRex.UpdateServer.Tasks.GarvoZo
{
	internal class GoodsProcessor : ExchangeFileProcessor<Goods>
	{
		public GoodsProcessor(string url, string sessionFolder)
			: base(url, sessionFolder)
		{

		}

		protected override string ProcessName
		{
			get { return "Загрузка товаров"; }
		}

		protected override string FileName
		{
			get { return "Goods.txt"; }
		}

		/// <summary>
		/// Works on a clone so the parsed item stays unchanged. Blank producer or country codes
		/// become "0" and blank names "-", so the not-null columns get values. An Egk of "0" or
		/// "-1" becomes empty, which the data reader then sends as NULL.
		/// </summary>
		protected override Goods Transform(Goods x)
		{
			var clone = (Goods)x.Clone();

			clone.ProducerCode = !string.IsNullOrWhiteSpace(x.ProducerCode) ? x.ProducerCode : "0";
			clone.ProducerName = !string.IsNullOrWhiteSpace(x.ProducerName) ? x.ProducerName : "-";
			clone.CountryCode = !string.IsNullOrWhiteSpace(x.CountryCode) ? x.CountryCode : "0";
			clone.CountryName = !string.IsNullOrWhiteSpace(x.CountryName) ? x.CountryName : "-";
			clone.Egk = !"0".Equals(x.Egk) && !"-1".Equals(x.Egk) ? x.Egk : string.Empty;

			return clone;
		}

		protected override string TempTableName
		{
			get { return "#goods"; }
		}

		protected override string UpdateProc
		{
			get { return "ALRAREL_GOODS_UPDATE"; }
		}
	}
}

using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Dapper;
using ralraRex.Dictionary.Client;
using ralraRex.Invoice.Import.DigitalInvoicesImport;
using ralraRex.MetaData;
using ralraRex.MetaData.Server;

namespace ralraRex.Invoice.Client.DigitalInvoicesImport
{
	/// <summary>
	/// Подбор товаров справочника к строкам накладной: товары со штрихкодом строки, а если их нет -
	/// товары, в наименовании которых есть все слова наименования строки (рейтинг 100 у
	/// GoodsComparer.SearchGoodsList). Каждой строке - её кандидаты (возможно, ни одного).
	/// </summary>
	internal static class GoodsAssorter
	{
		private const string BarcodeSql = "SELECT DISTINCT ID_GOODS FROM dbo.BAR_CODE WHERE CODE = @CODE AND DATE_DELETED IS NULL";

		public static Dictionary<DigitalInvoiceItem2GoodsLink, List<long>> Assort(List<DigitalInvoiceItem2GoodsLink> links)
		{
			var result = new Dictionary<DigitalInvoiceItem2GoodsLink, List<long>>();
			var comparer = new GoodsComparer();
			foreach (var link in links)
			{
				List<long> goods = ByBarcode(link.DigitalInvoiceItem.Barcode);
				if (goods.Count == 0)
					goods = comparer.SearchGoodsList(link.DIGoodsName).Where(g => g.Rating == 100)
						.Select(g => g.ID_GOODS).Distinct().ToList();
				result.Add(link, goods);
			}
			return result;
		}

		private static List<long> ByBarcode(string barcode)
		{
			if (string.IsNullOrWhiteSpace(barcode))
				return new List<long>();
			using (var connection = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
			{
				connection.OpenConnection();
				return connection.Query<long>(BarcodeSql, new { CODE = barcode.Trim() }).ToList();
			}
		}
	}
}

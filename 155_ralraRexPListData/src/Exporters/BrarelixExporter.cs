/*
 * Writes one price list to a semicolon-separated text file. Export loads the list header through
 * the data manager and fetches its lot rows with one joined query in GetItems. It then writes a
 * [Header] section holding a timestamp, the list id and the row count, followed by a [Body]
 * section with one line per row. The file is encoded in Windows-1251, and numbers use a culture
 * with a period as decimal mark and no group separator.
 */
using Dapper;
using ralraRex.MetaData;
using ralraRex.MetaData.Server;
using ralraRex.PList.Data.Interfaces;
using ralraRex.PList.Data.Models;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace ralraRex.PList.Data.Exporters
{
	public class BrarelixExporter : IPListExporter
	{
		private readonly IConnectionStringProvider _connectionStringProvider;
		private readonly IPListDataManager _dataManager;

		public BrarelixExporter(IPListDataManager dataManager, IConnectionStringProvider connectionStringProvider)
		{
			if (dataManager == null) throw new ArgumentNullException(nameof(dataManager));
			if (connectionStringProvider == null) throw new ArgumentNullException(nameof(connectionStringProvider));

			_dataManager = dataManager;
			_connectionStringProvider = connectionStringProvider;
		}

		/// <summary>
		/// Runs the joined query for the list on a connection opened through OpenConnection and
		/// disposed before the materialized rows are returned. The inner joins drop any item whose
		/// lot has no matching goods, producer, series or scaling ratio.
		/// </summary>
		IList<ExportItem> GetItems(Guid idPriceList)
		{
			var sql = @"
SELECT l.ID_LOT_GLOBAL, i.ID_P_LIST_ITEM, 
	g.NAME AS GOODS_NAME, p.NAME AS PRODUCER_NAME, sr.NUMERATOR, sr.DENOMINATOR, l.QUANTITY_REM, l.PRICE_SAL, s.BEST_BEFORE, dbo.FN_REGISTER_PRICE(l.ID_LOT_GLOBAL) AS REGISTER_PRICE, g.IMPORTANT
FROM dbo.P_LIST_ITEM i
	JOIN dbo.LOT l ON l.ID_LOT = i.ID_LOT
	JOIN dbo.GOODS g ON g.ID_GOODS = l.ID_GOODS
	JOIN dbo.PRODUCER p ON p.ID_PRODUCER = g.ID_PRODUCER
	JOIN dbo.SERIES s ON s.ID_SERIES = l.ID_SERIES
	JOIN dbo.SCALING_RATIO sr ON sr.ID_SCALING_RATIO = l.ID_SCALING_RATIO
WHERE i.ID_P_LIST = @idPriceList";
			using (var conn = new SqlConnection(_connectionStringProvider.ConnectionString))
			{
				conn.OpenConnection();
				return conn.Query<ExportItem>(sql, new { idPriceList }).ToList();
			}
		}

		public void Export(Guid idPriceList, string directory, string fileNamePrefix, bool overwrite, out string filename)
		{
			// The name is the prefix plus the local time to the minute, e.g. prefix "pl" at 14:05
			// gives "pl_<yyMMdd>_1405.sst". Two exports in the same minute therefore get the same
			// name.
			filename = string.Format("{0}_{1:yyMMdd}_{1:HHmm}.sst", fileNamePrefix, DateTime.Now);

			var path = Path.Combine(directory, filename);
			// FileMode.CreateNew throws IOException if the file already exists, while
			// FileMode.Create truncates it. The file is opened before any data is read, so if the
			// lookup or the query throws, an empty file is left behind.
			using (var stream = new FileStream(path, overwrite ? FileMode.Create : FileMode.CreateNew))
			using (var writer = new StreamWriter(stream, Encoding.GetEncoding(1251)))
			{
				// The item query uses the id of the loaded list, so the list must exist first.
				// GetById throws when the id is unknown.
				var priceList = _dataManager.GetById(idPriceList);
				var items = GetItems(priceList.ID_P_LIST);

				writer.WriteLine("[Header]");
				// A header line looks like "dd.MM.yyyy;HH:mm:ss;<list guid>;<row count>".
				writer.WriteLine("{0:dd.MM.yyyy};{0:HH:mm:ss};{1};{2}", DateTime.Now, priceList.ID_P_LIST, items.Count);

				writer.WriteLine("[Body]");
				// Passing useUserOverride false ignores machine-level number settings. With the
				// group separator emptied, n0 of 1234.5 gives "1235" and n2 gives "1234.50"
				// instead of "1,234.50".
				var culture = new CultureInfo("en-US", false) { NumberFormat = { NumberGroupSeparator = string.Empty } };
				foreach (var i in items)
				{
					// The pack ratio is written as NUMERATOR/DENOMINATOR, e.g. "1/10". A null
					// BEST_BEFORE becomes an empty field and IMPORTANT becomes 1 or 0. Names are
					// written as they are, so a semicolon inside one would add a field.
					writer.WriteLine("{0};{1};{2};{3};{4}/{5};{6};{7};{8:dd.MM.yyyy};{9};{10}",
						i.ID_LOT_GLOBAL,
						i.ID_P_LIST_ITEM,
						i.GOODS_NAME,
						i.PRODUCER_NAME,
						i.NUMERATOR,
						i.DENOMINATOR,
						string.Format(culture.NumberFormat, "{0:n0}", i.QUANTITY_REM),
						string.Format(culture.NumberFormat, "{0:n2}", i.PRICE_SAL),
						i.BEST_BEFORE,
						string.Format(culture.NumberFormat, "{0:n2}", i.REGISTER_PRICE),
						i.IMPORTANT ? 1 : 0);
				}
			}
		}
	}

	/// <summary>
	/// Row shape for the export query. Property names equal the SELECT column aliases, which is how
	/// Dapper maps them.
	/// </summary>
	internal class ExportItem
	{
		public Guid ID_LOT_GLOBAL { get; set; }
		public Guid ID_P_LIST_ITEM { get; set; }
		public string GOODS_NAME { get; set; }
		public string PRODUCER_NAME { get; set; }
		public int NUMERATOR { get; set; }
		public int DENOMINATOR { get; set; }
		public decimal QUANTITY_REM { get; set; }
		public decimal PRICE_SAL { get; set; }
		public DateTime? BEST_BEFORE { get; set; }
		public decimal REGISTER_PRICE { get; set; }
		public bool IMPORTANT { get; set; }
	}
}

/*
 * Reloads documents into the cache from a stored procedure. It passes the timestamp held on the
 * Sgtin cache and writes the newest returned timestamp back onto both the Sgtin and document
 * caches. Returned rows are grouped into documents with their items, then counted and traced, and
 * exceptions are caught and traced. GTINCacheLifeTimeManager sets how often it runs.
 */
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Caches;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Traces;
using ralraRex.Kiz.Processes.BaseProcesses;
using ralraRex.Kiz.Processes.MarkingProcesses;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace ralraRex.Kiz.Processes.CacheProcess
{
	public class GTINRepoSgtinCacheTask : GTINTask
	{
		/// <summary>
		/// The cache lifetime manager gates runs by the configured period.
		/// </summary>
		public GTINRepoSgtinCacheTask()
			: base(null, new GTINCacheLifeTimeManager())
		{
		}

		protected override void OnExecute()
		{
			try
			{
				System.Diagnostics.Trace.WriteLine(new GTINInfo("Обновление кеша входящих документов:"));

				Kz.Async.Wait(() => StartExecute());
			}

			catch (Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(GTINGuard.Raise(Kz.Guard, ex));
			}
		}

		private async Task StartExecute()
		{
			// загрузить базу
			await Kz.Async.Run(() =>
			{
				// Sent as @TS; any long row returned replaces it.
				long timestamp = ((GTINCache<int, string, string, GTINSgtinCacheItem>)Kz.Cache.Sgtin).Timestamp;
				
				var rows = Kz.Async.Wait(() => Kz.AsyncDB.SP("USP_KIZ_DOC_EX_LOAD")
								.Param("@TS", timestamp, SqlDbType.BigInt)
								.ReturnTypes(
									typeof(long),
									typeof(KizDocEx),
									typeof(KizItemEx))
								.Execute());

				// собрать идентификаторы
				var dict = new Dictionary<string, KizDocEx>();

				// A document is kept under its Id unless the Id is blank or already seen, so the
				// first one wins. An item joins its parent only if that document came earlier in
				// the rows; otherwise the item is dropped.
				foreach (var row in rows)
				{
					if (row.Entity is long)
					{
						timestamp = (long)row.Entity;
					}

					(row.Entity as KizDocEx).With(x => row.Id.With(y => (string.IsNullOrWhiteSpace(y) || dict.ContainsKey(y)) ? null : y).With(y => dict.Add(y, x)));

					// привязать к документу позиции
					(row.Entity as KizItemEx).With(x => row.ParentId.With(y => (string.IsNullOrWhiteSpace(y) || !dict.ContainsKey(y)) ? null : y).With(y => dict[y].Items.Add(x)));
				}

				// загрузить документы в кеш
				var counter = new Dictionary<string, int>()
				{
					{ "DOCUMENTS", 0 }, { "SGTINS", 0 }, { "SSCC", 0 }
				};

				foreach (var pair in dict)
				{
					var doc = pair.Value;

					Kz.Cache.Document.Set(doc.Id, doc);
					counter["DOCUMENTS"]++;

					foreach (var item in doc.Items)
					{
						// An item with both an SGTIN and an SSCC counts only as an SGTIN.
						if (!string.IsNullOrWhiteSpace(item.Sgtin))
						{
							counter["SGTINS"]++;
						}
						else if (!string.IsNullOrWhiteSpace(item.Sscc))
						{
							counter["SSCC"]++;
						}
					}
				}

				((GTINCache<int, string, string, GTINSgtinCacheItem>)Kz.Cache.Sgtin).Timestamp = timestamp;
				// Written only after all documents are cached, so a failure before this point
				// keeps the old timestamp for the next run.
				Kz.Cache.Document.Timestamp = timestamp;

				System.Diagnostics.Trace.WriteLine(new GTINInfo(CacheStatistic(counter)));

			});
		}

		/// <summary>
		/// Gives, for example, DOCUMENTS(3), SGTINS(10), SSCC(2).
		/// </summary>
		private static string CacheStatistic(Dictionary<string, int> counter)
		{
			StringBuilder sb = new StringBuilder();

			foreach (var pair in counter)
			{
				if (sb.Length > 0)
				{
					sb.Append(", ");
				}

				sb.AppendFormat("{0}({1})", pair.Key, pair.Value);
			}

			return sb.ToString();
		}
	}
}
